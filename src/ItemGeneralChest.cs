/*
 * Shows one numbered chest slot whose visible widgets follow the chest and slot state: empty,
 * waiting to be started, opening with a countdown and quick-open button, or ready to open. Init
 * finds the widgets and wires the three buttons once. InitValue stores the id and slot index that
 * the click handlers later pass to the callbacks set through the AddOn methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemGeneralChest : IScreen
{
	public class Data {
		public ChestID id;
		public int index;

		public Data(ChestID id, int index) 
		{
			this.id = id;
			this.index = index;
		}
	}

	private GameObject countdown;
	private Button buttonActive;
	private Button buttonOpen;
	private Button buttonQuick;
	private Image imageIcon;
	private Text textCountDown;
	private Text textSlot;
	private Text textOpenNow;
	private Text textQuick;


	private ChestID id;
	private int index;

	private Action<int> onActive;
	private Action<int, ChestID> onOpen;
	private Action<int, ChestID> onQuick;


	public override void Init(GameObject item)
	{
		countdown = UIUtils.getGameObject(item, "Countdown");

		buttonActive = UIUtils.getComponent<Button>(item, "Button_Active");

		buttonOpen = UIUtils.getComponent<Button>(item, "Button_Open");

		buttonQuick = UIUtils.getComponent<Button>(item, "Button_Quick");
		textQuick = UIUtils.getComponent<Text>(buttonQuick.gameObject, "Text");

		imageIcon = UIUtils.getComponent<Image>(item, "Image_Icon");
		textCountDown = UIUtils.getComponent<Text>(item, "Countdown/Text_Time");

		textSlot = UIUtils.getComponent<Text>(item, "Slot/Text");
		textOpenNow = UIUtils.getComponent<Text>(buttonOpen.gameObject, "Open/Text");

		InitTexts();
		InitEvents();
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;

		id = d.id;
		index = d.index;

		bool isNone = MyGame.chests.IsNone (id);
		imageIcon.gameObject.SetActive (!isNone);
		if (!isNone) {
			imageIcon.sprite = MyGame.chests.GetIcon (id);
			imageIcon.SetNativeSize ();
		}

		// The opening state is looked up by slot index and the timeout by chest id. A filled slot
		// not yet started shows only the active button, one that is opening shows the countdown
		// and quick button, and one that has timed out shows only the open button. An empty slot
		// that is not opening shows none of them.
		bool isOpening = MyGame.chests.IsOpening (index);
		bool isTimeout = MyGame.chests.IsTimeout (id);

		countdown.SetActive (isOpening && !isTimeout);
		buttonQuick.gameObject.SetActive (isOpening && !isTimeout);
		buttonOpen.gameObject.SetActive (isOpening && isTimeout);
		buttonActive.gameObject.SetActive (!isNone && !isOpening);

		if (isOpening && !isTimeout) {
			textCountDown.text = MyGame.chests.GetRemainingTime (id);
		}

		// The quick-open label is refreshed on every InitValue, unlike the labels set once in
		// InitTexts.
		textQuick.text = StrData.GetStr (STR.QUICKOPEN);
	}

	private void InitTexts() {
		textSlot.text = StrData.GetStr (STR.CHEST_SLOT);
		textOpenNow.text = StrData.GetStr (STR.OPEN_NOW);
	}

	private void InitEvents() {
		if (buttonActive != null) {
			buttonActive.onClick.AddListener(() => {
				MyGame.soundManager.playButtonDefault();
				if (onActive != null) {
					onActive(index);
				}
			});
		}
		if (buttonOpen != null) {
			buttonOpen.onClick.AddListener(() => {
				MyGame.soundManager.playButtonDefault();
				if (onOpen != null) {
					onOpen(index, id);
				}
			});
		}
		if (buttonQuick != null) {
			// Unlike the other two buttons, this one plays no click sound before calling back.
			buttonQuick.onClick.AddListener(() => {
				if (onQuick != null) {
					onQuick(index, id);
				}
			});
		}
	}

	public void AddOnActiveEvent(Action<int> action) {
		onActive = action;
	}

	public void AddOnOpenEvent(Action<int, ChestID> action) {
		onOpen = action;
	}

	public void AddOnQuickEvent(Action<int, ChestID> action) {
		onQuick = action;
	}

	public override void Hide()
	{
	}

	public override void Show()
	{
	}
}
