/*
 * Shows the racer chest card: a waiting view, a collected view and an open button, driven by the
 * player's racer data rather than the chest id, plus a row of progress stars. Init must find the
 * star slots before loading a star item into each. InitValue then lights the first racerCount
 * stars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemRacerChest : IScreen
{
	public class Data {
		public ChestID id;

		public Data(ChestID id) 
		{
			this.id = id;
		}
	}

	private GameObject count;
	private GameObject tomorrow;
	private Text textTitleWait;
	private Text textTitleNow;
	private Text textTitleTomorrow;
	private Text textGot;
	private Text textOpenNow;
	private Button buttonOpen;
	private Image imageIcon;

	private ChestID id;

	private Action<ChestID> onOpen;
	private List<GameObject> starRoots;
	private List<ItemRacerStar> itemStars;


	public override void Init(GameObject item)
	{
		count = UIUtils.getGameObject(item, "Count");
		textTitleWait = UIUtils.getComponent<Text>(count, "Text_Title");

		tomorrow = UIUtils.getGameObject(item, "Tomorrow");
		textTitleTomorrow = UIUtils.getComponent<Text>(tomorrow, "Text_Title");
		textGot = UIUtils.getComponent<Text>(tomorrow, "Text_Got");

		buttonOpen = UIUtils.getComponent<Button>(item, "Button_Open");
		textTitleNow = UIUtils.getComponent<Text>(buttonOpen.gameObject, "Text_Title");
		textOpenNow = UIUtils.getComponent<Text>(buttonOpen.gameObject, "Open/Text");

		imageIcon = UIUtils.getComponent<Image>(item, "Image_Icon");

		CreateStarRoots ();
		CreateItemStars ();

		InitTexts();
		InitEvents();
	}

	/// <summary>
	/// Probes children named Item_Start0, Item_Start1 and so on under Count/Stars of this
	/// component's own object, and stops at the first missing index, so a gap in the numbering
	/// drops every later slot.
	/// </summary>
	private void CreateStarRoots() {

		starRoots = new List<GameObject> ();

		int i = 0;

		while (true) {
			var root = UIUtils.getGameObject(base.gameObject, "Count/Stars/Item_Start" + i);
			if (root != null) {
				starRoots.Add(root);
			} else {
				break;
			}
			i++;
		}
	}

	private void CreateItemStars() {
	
		itemStars = new List<ItemRacerStar> ();

		for (int i = 0; i < starRoots.Count; i++) {
		
			var root = starRoots [i];

			// Each star is created unlit, and InitValue sets its real state.
			var data = new ItemRacerStar.Data (false);
			var item = UIManager.Instance.loadItem<ItemRacerStar> (root.transform, "Item_RacerChestStar", data);

			itemStars.Add (item);
		}
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;

		id = d.id;

		imageIcon.sprite = MyGame.chests.GetIcon (id);
		imageIcon.SetNativeSize ();

		bool bCanOpen = MyGame.data.CanOpenRacer ();

		// The waiting view and the open button exclude each other, while the collected view
		// follows its own flag and can appear with either.
		count.SetActive (!bCanOpen);
		tomorrow.SetActive (MyGame.data.IsGotRacer());
		buttonOpen.gameObject.SetActive (bCanOpen);

		int racerCount = MyGame.data.GetRacerChestCount ();
		for (int i = 0; i < itemStars.Count; i++) {
			
			// With four star slots and a count of 2, stars 0 and 1 are lit and 2 and 3 are hidden.
			// A count at or above the slot number lights all of them.
			bool v = (i < racerCount);

			var data = new ItemRacerStar.Data (v);

			itemStars [i].InitValue (data);
		}
	}

	private void InitTexts() {
		textTitleWait.text = StrData.GetStr (STR.CHEST_RACER);
		textTitleTomorrow.text = StrData.GetStr (STR.CHEST_RACER);
		textTitleNow.text = StrData.GetStr (STR.CHEST_RACER);
		textGot.text = StrData.GetStr (STR.GOT);
		textOpenNow.text = StrData.GetStr (STR.OPEN_NOW);
	}

	private void InitEvents() {
		if (buttonOpen != null) {
			buttonOpen.onClick.AddListener(() => {
				MyGame.soundManager.playButtonDefault();
				if (onOpen != null) {
					onOpen(id);
				}
			});
		}
	}

	public void AddOnOpenEvent(Action<ChestID> action) {
		onOpen = action;
	}

	public override void Hide()
	{
	}

	public override void Show()
	{
	}
}
