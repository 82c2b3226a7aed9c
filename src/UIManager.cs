/*
 * Builds and switches the game's screens. Awake maps each panel or popup name to its IScreen type.
 * GetScreen builds a screen on first request and caches it, while items and infos are built fresh
 * on every load call. init must run before ShowPanel or ShowTopBar, since both use the top bar it
 * loads. Only one panel is shown at a time, and popups open on top of it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using cargame;

/// <summary>
/// The canvas of the start scene. Panels, popups, items and infos are built here from their prefabs,
/// and each keeps its prefab's name.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager Instance;

	private const string PANEL_ROOT = "Panels";
	private const string POPUP_ROOT = "Popups";

	private Dictionary<string, Type> screenTypes;
	/// <summary>
	/// Panels and popups share this cache, keyed by name only, so a panel and a popup with the same
	/// name would get the same screen.
	/// </summary>
	private Dictionary<string, IScreen> screens = new Dictionary<string, IScreen>();

	private IScreen currentPanel;
	private ItemTopBar topBar;

	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);

		screenTypes = new Dictionary<string, Type>();
		screenTypes.Add(UIConst.PANEL_MAIN, typeof(PanelMain));
		screenTypes.Add(UIConst.PANEL_GARAGE, typeof(PanelGarage));
		screenTypes.Add(UIConst.PANEL_LOADING, typeof(PanelLoading));
		screenTypes.Add(UIConst.PANEL_GAME, typeof(PanelGame));
		screenTypes.Add(UIConst.PANEL_RANK, typeof(PanelRank));
		screenTypes.Add(UIConst.POPUP_CHEST_SHOW, typeof(PopupChestShow));
		screenTypes.Add(UIConst.POPUP_FINISH, typeof(PopupFinish));
		screenTypes.Add(UIConst.POPUP_MESSAGE, typeof(PopupMessage));
		// A name missing here makes GetScreen throw KeyNotFoundException.
		screenTypes.Add(UIConst.POPUP_QUICK_OPEN_CHEST, typeof(PopupQuickOpenChest));
	}

	public void init()
	{
		topBar = loadItem<ItemTopBar>(transform, UIConst.ITEM_TOP_BAR);
		topBar.gameObject.SetActive(false);
	}

	public void ShowPanel(string name)
	{
		if (currentPanel != null) {
			currentPanel.Hide();
			// Hide runs while the panel is still active.
			currentPanel.gameObject.SetActive(false);
		}
		// The top bar is hidden on every panel change and shows again only after ShowTopBar.
		topBar.gameObject.SetActive(false);

		currentPanel = GetScreen(PANEL_ROOT, name);
		currentPanel.gameObject.SetActive(true);
		currentPanel.Show();
	}

	public void ShowPopup(string name, object data)
	{
		IScreen popup = OpenPopup(name);
		popup.InitValue(data);
		popup.Show();
	}

	public void ShowMessage(string text)
	{
		// The cast holds because this name is registered with PopupMessage. Neither InitValue nor
		// Show runs here, only AddNotify.
		PopupMessage popup = (PopupMessage)OpenPopup(UIConst.POPUP_MESSAGE);
		popup.AddNotify(text);
	}

	public void ShowTopBar()
	{
		topBar.gameObject.SetActive(true);
		// The last sibling draws on top of the canvas's other children, which here are the panels
		// and popups.
		topBar.transform.SetAsLastSibling();
	}

	public T loadItem<T>(Transform parent, string name, object data = null) where T : IScreen
	{
		return Load<T>(parent, UIConst.ITEM_ROOT, name, data);
	}

	public T loadInfo<T>(Transform parent, string name, object data) where T : IScreen
	{
		return Load<T>(parent, UIConst.INFO_ROOT, name, data);
	}

	private IScreen OpenPopup(string name)
	{
		IScreen popup = GetScreen(POPUP_ROOT, name);
		popup.gameObject.SetActive(true);
		popup.transform.SetAsLastSibling();
		return popup;
	}

	/// <summary>
	/// Builds the screen on first use, with Init once; later calls return the same one.
	/// </summary>
	private IScreen GetScreen(string root, string name)
	{
		IScreen screen;
		if (!screens.TryGetValue(name, out screen)) {
			GameObject obj = Build(root, name, transform);
			screen = (IScreen)obj.AddComponent(screenTypes[name]);
			screen.Init(obj);
			screens.Add(name, screen);
		}
		return screen;
	}

	private T Load<T>(Transform parent, string root, string name, object data) where T : IScreen
	{
		GameObject obj = Build(root, name, parent);
		T item = obj.AddComponent<T>();
		item.Init(obj);
		// With no data, InitValue is skipped.
		if (data != null) {
			item.InitValue(data);
		}
		return item;
	}

	private GameObject Build(string root, string name, Transform parent)
	{
		GameObject prefab = Resources.Load(root + "/" + name, typeof(GameObject)) as GameObject;
		GameObject obj = Instantiate(prefab, parent);
		// Renaming drops the "(Clone)" suffix that Instantiate adds.
		obj.name = name;
		return obj;
	}
}
