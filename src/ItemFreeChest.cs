/*
 * Shows the free chest card in one of two states, chosen by whether the chest's timer has run out:
 * a countdown with the remaining time, or an open button. Init resolves the child widgets and sets
 * the fixed localized labels once. InitValue must then pick the icon and state, and a click
 * reports the id stored by the latest InitValue.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemFreeChest :  IScreen
{
	public class Data {
		public ChestID id;

		public Data(ChestID id) 
		{
			this.id = id;
		}
	}

	private GameObject countdown;
	private Text textTitleWait;
	private Text textTitleNow;
	private Text textHint;
	private Text textCountDown;
	private Text textOpenNow;
	private Button buttonOpen;
	private Image imageIcon;

	private ChestID id;

	private Action<ChestID> onOpen;

	public override void Init(GameObject item)
	{
		countdown = UIUtils.getGameObject(item, "Countdown");
		textTitleWait = UIUtils.getComponent<Text>(countdown, "Text_Title");
		textHint = UIUtils.getComponent<Text>(countdown, "Text_Hint");
		textCountDown = UIUtils.getComponent<Text>(countdown, "Text_Time");

		buttonOpen = UIUtils.getComponent<Button>(item, "Button_Open");
		textTitleNow = UIUtils.getComponent<Text>(buttonOpen.gameObject, "Text_Title");
		textOpenNow = UIUtils.getComponent<Text>(buttonOpen.gameObject, "Open/Text");

		imageIcon = UIUtils.getComponent<Image>(item, "Image_Icon");

		InitTexts();
		InitEvents();
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;

		id = d.id;

		imageIcon.sprite = MyGame.chests.GetIcon (id);
		imageIcon.SetNativeSize ();

		bool isTimeout = MyGame.chests.IsTimeout (id);

		countdown.SetActive (!isTimeout);
		buttonOpen.gameObject.SetActive (isTimeout);

		if (!isTimeout) {
			// The remaining-time text is written only here, so it changes only when InitValue is
			// called again.
			textCountDown.text = MyGame.chests.GetRemainingTime (id);
		}
	}

	private void InitTexts() {
		textTitleWait.text = StrData.GetStr (STR.CHEST_FREE);
		textTitleNow.text = StrData.GetStr (STR.CHEST_FREE);
		textHint.text = StrData.GetStr (STR.NEXT_IN);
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

	/// <summary>
	/// Assignment replaces any earlier handler. With none set, a click only plays the sound.
	/// </summary>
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
