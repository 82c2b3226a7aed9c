/*
 * Speeds up one unlocking general chest. InitValue stores the slot index, chest id and open
 * callback, and a timer update redraws the countdown, gem cost and video label from MyGame.chests.
 * The gem button closes the popup and calls the callback, which in PanelMain checks and spends the
 * gems. Watching an ad cuts the chest's remaining time, and when the cut covers the remainder the
 * chest opens through the same callback.
 */
using cargame;
using UnityEngine;
using UnityEngine.UI;

public class PopupQuickOpenChest : IScreen
{
	public class Data
	{
		public int gemCount;
		public int index;
		public ChestID id;

		public System.Action<int, ChestID> onOpen;

		public Data(int index, ChestID id, System.Action<int, ChestID> onOpen)
		{
			this.id = id;
			this.index = index;
			this.onOpen = onOpen;
		}

		/// <summary>
		/// With a null callback, Open does nothing.
		/// </summary>
		public void Open()
		{
			if (onOpen != null) {
				onOpen(index, id);
			}
		}
	}
	
	private Text textTitle;
	private Text textGemOpen;
	private Text textCountDown;
	private Text textGemCount;
	private Text textVideoOpen;
	private Text textWatchVideo;
	private Text textCancel;

	private Button buttonBack;
	private Button buttonGem;
	private Button buttonVideo;
	private Button buttonCancel;

	private int gemCount;

	private Data m_Data;

	public override void Init(GameObject item)
	{
		textTitle = UIUtils.getComponent<Text>(item, "Text_Title");
		buttonBack = UIUtils.getComponent<Button>(item, "Button_Back");
		buttonGem = UIUtils.getComponent<Button>(item, "Button_Gem");
		textGemOpen = UIUtils.getComponent<Text>(buttonGem.gameObject, "Text");
		textGemCount = UIUtils.getComponent<Text>(buttonGem.gameObject, "Text_Gem");
		buttonVideo = UIUtils.getComponent<Button>(item, "Button_Video");
		textVideoOpen = UIUtils.getComponent<Text>(buttonVideo.gameObject, "Text");
		buttonCancel = UIUtils.getComponent<Button>(item, "Button_Cancel");
		textCancel = UIUtils.getComponent<Text>(buttonCancel.gameObject, "Text");
		textWatchVideo = UIUtils.getComponent<Text>(buttonVideo.gameObject, "Text_Video");
		textCountDown = UIUtils.getComponent<Text>(item, "Countdown/Text_Time");
		
		InitStrs();
		InitEvents();
	}
	
	public override void InitValue(object aData)
	{
		Data data = (Data)aData;
		m_Data = data;
	}
	
	private void InitStrs()
	{
		textTitle.text = StrData.GetStr(STR.SPEEDUP);
		textGemOpen.text = StrData.GetStr(STR.OPEN_NOW);
		textCancel.text = StrData.GetStr(STR.CANCEL);
	}
	
	private void InitEvents()
	{
		TimerManager.Instance.AddOnUpdate(ShowCountdown);
		
		buttonBack.onClick.AddListener(delegate
			{
				MyGame.soundManager.playSound(SoundType.Back);
				Remove();
			});
		
		buttonCancel.onClick.AddListener(delegate
			{
				MyGame.soundManager.playSound(SoundType.Back);
				Remove();
			});
		
		buttonGem.onClick.AddListener(delegate
			{
				MyGame.soundManager.playButtonDefault();
				Remove();
				m_Data.Open();
			});

		buttonVideo.onClick.AddListener(delegate
			{
				MyGame.soundManager.playButtonDefault();
				// WatchVideoFinished is handed to the ad manager as the completion callback.
				UnityAdsManager.Show(WatchVideoFinished);
			});
	}

	private void WatchVideoFinished()
	{
		int remainMinutes = MyGame.chests.GetRemainingMinutes(m_Data.id);
		int minusMinutes = MyGame.consts.GetData().WATCH_VIDEO_MINUS_MINUTES;
		// Example with a cut of 30: 120 minutes left becomes 90 and the popup stays open; with 20
		// left, 21 minutes are taken off and the chest opens. Exactly 30 left also takes the
		// opening branch.
		if (remainMinutes > minusMinutes) {
			MyGame.data.MinusChestTime(m_Data.id, minusMinutes);
			UpdateView();
		} else {
			// The cut takes the chest a minute past its time, so the quick open costs no gems.
			MyGame.data.MinusChestTime(m_Data.id, remainMinutes + 1);
			Remove();
			m_Data.Open();
		}

	}
	
	private void ShowCountdown()
	{
        textCountDown.text = MyGame.chests.GetRemainingTime(m_Data.id);

		int remainMinutes = MyGame.chests.GetRemainingMinutes(m_Data.id);
		// More than 60 minutes left shows SKIP1H, and 60 or fewer shows OPEN_NOW, so 61 and 60
		// fall on different sides.
		textVideoOpen.text = StrData.GetStr(remainMinutes > 60 ? STR.SKIP1H : STR.OPEN_NOW);

		int gemNeed = MyGame.chests.GetNeedGemForQuickOpen(m_Data.id);
		textGemCount.text = gemNeed.ToString();
	}
	
	public override void Hide()
	{
		
	}
	
	public override void Show()
	{
		UpdateView();
	}

	private void UpdateView()
	{
		ShowCountdown();

		// When no ad can be shown, the cancel button takes the video button's place.
		bool canShow = UnityAdsManager.CanShow();
		buttonVideo.gameObject.SetActive(canShow);
		buttonCancel.gameObject.SetActive(!canShow);
	}
}
