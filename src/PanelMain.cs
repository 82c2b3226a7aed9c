/*
 * Runs the main menu screen. Init looks up the bottom buttons and left-side widgets once, builds
 * the daily, free and queued general chest items, sets the labels, and wires the click and
 * per-frame handlers. Each chest action first changes MyGame.data, then rebuilds the affected item
 * from a fresh Data object, and finally ChestShow opens the chest popup. The number of general
 * chest slots is fixed from the queue length at Init, so later refreshes assume the queue keeps at
 * least that many entries. Show refreshes the parts that change between visits: top bar, shown
 * car, cup count, rank icon and daily chest.
 */
using cargame;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelMain : IScreen
{
	private Button buttonShop;
	private Button buttonGarage;
	private Button buttonEvents;
	private Button buttonRank;
	private Button buttonPlay;
	private Text textShop;
	private Text textGarage;
	private Text textEvents;
	private Text textPlay;
	private Text textCup;
	private Text textRank;
	private GameObject[] itemParents;

	private System.Collections.Generic.List<ItemGeneralChest> itemGeneralChests;
	private ItemFreeChest itemFreeChests;
	private ItemRacerChest itemDailyChests;
	private ItemRankIcon itemRankIcon;

	public override void Init(GameObject item)
	{
		GameObject down = UIUtils.getGameObject(item, "Down");

		buttonShop = UIUtils.getComponent<Button>(down, "Button_Shop");
		textShop = UIUtils.getComponent<Text>(buttonShop.gameObject, "Text");
		buttonGarage = UIUtils.getComponent<Button>(down, "Button_Garage");
		textGarage = UIUtils.getComponent<Text>(buttonGarage.gameObject, "Text");
		buttonEvents = UIUtils.getComponent<Button>(down, "Button_Events");
		textEvents = UIUtils.getComponent<Text>(buttonEvents.gameObject, "Text");
		buttonRank = UIUtils.getComponent<Button>(down, "Button_Rank");
		textRank = UIUtils.getComponent<Text>(buttonRank.gameObject, "Text");
		buttonPlay = UIUtils.getComponent<Button>(down, "Button_Play");
		textPlay = UIUtils.getComponent<Text>(buttonPlay.gameObject, "Text");

		GameObject left = UIUtils.getGameObject(item, "Left");
		textCup = UIUtils.getComponent<Text>(left, "Cup/Text_Number");

		// There is one slot parent per queue entry, found under Items/0, Items/1 and so on, so a
		// queue of 4 needs children named 0 to 3.
		itemParents = new GameObject[MyGame.data.GetGeneralChestQueue().Length];
		for (int i = 0; i < itemParents.Length; i++) {
			itemParents[i] = UIUtils.getGameObject(left, "Items/" + i);
		}

		itemRankIcon = UIUtils.addComponent<ItemRankIcon>(left, "Item_RankIcon");

		InitTreasureChestItems(left);
		InitTexts();
		InitEvents();
	}

	public override void InitValue(object data)
	{

	}

	private void InitTexts()
	{
		textShop.text = StrData.GetStr(STR.SHOP);
		textGarage.text = StrData.GetStr(STR.GARAGE);
		textEvents.text = StrData.GetStr(STR.EVENTS);
		textPlay.text = StrData.GetStr(STR.PLAY);
		textRank.text = StrData.GetStr(STR.RANK);
	}

	private void InitEvents()
	{
		// These are registered once at Init and refresh the free and general chest items on every
		// timer update, which keeps their countdowns current without a new Show.
		TimerManager.Instance.AddOnUpdate(RefreshFreeChestItem);
		TimerManager.Instance.AddOnUpdate(RefreshGeneralChestItems);

		// The shop button only plays the click sound and opens no panel.
		buttonShop.onClick.AddListener(delegate
			{
				MyGame.soundManager.playButtonDefault();
			});
		buttonGarage.onClick.AddListener(delegate
			{
				MyGame.soundManager.playButtonDefault();
				MyGame.uiManager.ShowPanel(UIConst.PANEL_GARAGE);
			});
		buttonRank.onClick.AddListener(delegate
			{
				MyGame.soundManager.playButtonDefault();
				MyGame.uiManager.ShowPanel(UIConst.PANEL_RANK);
			});
		buttonPlay.onClick.AddListener(delegate
			{
				if (MyGame.power.IsEnough()) {
					MyGame.soundManager.playButtonDefault();

					// With the debug flag set, a tap grants a general and a racer chest instead of
					// starting a race, and spends no power.
					if (!GameDebug.Instance.CHEST_INFINITE) {
						StartGame();
						MyGame.power.Minus();
					} else {
						MyGame.data.AddGeneralChest();
						RefreshGeneralChestItems();
						MyGame.data.AddRacerChest();
						RefreshDailyChestItem();
					}
				} else {
					MyGame.uiManager.ShowMessage(StrData.GetStr(STR.INSUFFICIENT_ENERGY));
				}
			});
	}

	private void StartGame()
	{
		// False marks this load as going from menu to race; PopupFinish sets it true for the way
		// back.
		PanelLoading.isGame2Menu = false;
		UIManager.Instance.ShowPanel(UIConst.PANEL_LOADING);
	}

	public override void Show()
	{
		UIManager.Instance.ShowTopBar();
		ModelShowManager.Instance.ShowCar(MyGame.data.GetUsedCarID());

		// Cup count and rank are re-read on each Show, so returning from a race shows the cups
		// just won.
		textCup.text = MyGame.ranks.GetCupCount().ToString();

		ItemRankIcon.Data data = new ItemRankIcon.Data(MyGame.ranks.GetCurrentRank().id);
		itemRankIcon.InitValue(data);

		RefreshDailyChestItem();
	}

	public override void Hide()
	{

	}

	/// <summary>
	/// This is the shared last step of every chest open: PopupChestShow grants the chest's rewards
	/// from this id in its InitValue, and the open is also reported to UmengManager.
	/// </summary>
	private void ChestShow(ChestID id)
	{
		PopupChestShow.Data data = new PopupChestShow.Data(id);
		MyGame.uiManager.ShowPopup(UIConst.POPUP_CHEST_SHOW, data);

		UmengManager.OpenChest(id);
	}

	private void InitTreasureChestItems(GameObject root)
	{
		CreateDailyChest(root);
		CreateFreeChestItem(root);
		CreateGeneralChestItems();
	}

	private void CreateDailyChest(GameObject root)
	{
		GameObject rootChest = UIUtils.getGameObject(root, "DailyChestRoot");

		//奖杯箱子
		ItemRacerChest.Data data = new ItemRacerChest.Data(ChestID.DAILY);
		itemDailyChests = MyGame.uiManager.loadItem<ItemRacerChest>(rootChest.transform, "Item_RacerChest", data);
		itemDailyChests.InitValue(data);
		itemDailyChests.AddOnOpenEvent(OnOpenDailyChest);
	}

	private void OnOpenDailyChest(ChestID id)
	{
		// The daily chest opens only when the data layer allows it; otherwise the tap does nothing
		// and no popup appears.
		if (MyGame.data.CanOpenRacer()) {
			MyGame.data.OpenRacerChest();
			RefreshDailyChestItem();
			ChestShow(id);
		}
	}

	private void RefreshDailyChestItem()
	{
		ItemRacerChest.Data data = new ItemRacerChest.Data(ChestID.DAILY);
		itemDailyChests.InitValue(data);
	}

	private void CreateFreeChestItem(GameObject root)
	{
		GameObject rootChest = UIUtils.getGameObject(root, "FreeChestRoot");

		//自由宝箱
		ItemFreeChest.Data data = new ItemFreeChest.Data(ChestID.FREE);
		itemFreeChests = MyGame.uiManager.loadItem<ItemFreeChest>(rootChest.transform, "Item_FreeChest", data);
		itemFreeChests.InitValue(data);
		itemFreeChests.AddOnOpenEvent(OnOpenFreeChest);
	}

	private void OnOpenFreeChest(ChestID id)
	{
		MyGame.data.OpenFreeChest();
		RefreshFreeChestItem();

		ChestShow(id);
	}

	private void RefreshFreeChestItem()
	{
		ItemFreeChest.Data data = new ItemFreeChest.Data(ChestID.FREE);
		itemFreeChests.InitValue(data);
	}

	private void CreateGeneralChestItems()
	{
		ChestID[] ids = MyGame.data.GetGeneralChestQueue();
		itemGeneralChests = new System.Collections.Generic.List<ItemGeneralChest>();

		// ids[i] is read for every slot, so the queue must hold at least itemParents.Length
		// entries; i is the slot index that the item reports back in its events.
		for (int i = 0; i < itemParents.Length; i++) {
			ItemGeneralChest.Data data = new ItemGeneralChest.Data(ids[i], i);
			ItemGeneralChest item = MyGame.uiManager.loadItem<ItemGeneralChest>(itemParents[i].transform, "Item_GeneralChest", data);
			item.AddOnActiveEvent(OnActiveGeneralChest);
			item.AddOnOpenEvent(OnOpenGeneralChest);
			item.AddOnQuickEvent(OnQuickOpenGeneralChest);
			itemGeneralChests.Add(item);
		}
	}

	private void RefreshGeneralChestItems()
	{
		ChestID[] ids = MyGame.data.GetGeneralChestQueue();

		// Every slot is rebuilt from the current queue, so a slot emptied by ResetGeneralChest or
		// filled by AddGeneralChest shows its new state after this call.
		for (int i = 0; i < itemGeneralChests.Count; i++) {
			ItemGeneralChest.Data data = new ItemGeneralChest.Data(ids[i], i);
			itemGeneralChests[i].InitValue(data);
		}
	}

	private void OnActiveGeneralChest(int index)
	{
		// Only one general chest can be unlocking at a time; an activation while another is
		// opening is ignored.
		if (!MyGame.data.HasGeneralChestOpening()) {
			MyGame.data.SetGeneralChestOpening(index);
			RefreshGeneralChestItems();
		}
	}

	private void OnOpenGeneralChest(int index, ChestID id)
	{
		OpenGeneralChest(index, id);
	}

	private void OnQuickOpenGeneralChest(int index, ChestID id)
	{
		// QuickOpenGeneralChest is passed as the popup's open callback, so the gem check happens
		// only when the player confirms there.
		PopupQuickOpenChest.Data data = new PopupQuickOpenChest.Data(index, id, QuickOpenGeneralChest);
		MyGame.uiManager.ShowPopup(UIConst.POPUP_QUICK_OPEN_CHEST, data);
	}

	private void QuickOpenGeneralChest(int index, ChestID id)
	{
		int needGem = MyGame.chests.GetNeedGemForQuickOpen(id);
		// Example: with 40 gems and a need of 30, the chest opens and 10 gems remain; with 20
		// gems, the chest stays and a message is shown.
		if (MyGame.data.GetCurrency(CurrencyID.GEM) >= needGem) {
			OpenGeneralChest(index, id);
			MyGame.data.ConsumeCurrency(CurrencyID.GEM, needGem);
		} else {
			MyGame.uiManager.ShowMessage(StrData.GetStr(STR.INSUFFICIENT_GEM));
		}
	}

	private void OpenGeneralChest(int index, ChestID id)
	{
		MyGame.data.ResetGeneralChest(index);
		RefreshGeneralChestItems();
		ChestShow(id);
	}
}
