/*
 * Handles the race result popup. InitValue takes a 0-based finishing place, shows it in the title,
 * grants that place's game reward if there is one, then shows the current rank and the progress
 * toward the next. Reward adds cups, coins, car fragments and chests to MyGame.data and fills the
 * reward items. Because Reward runs before the rank is read, the rank and cup total already
 * include the cups just won. The OK button leaves the race for the main menu and then closes the
 * popup.
 */
using cargame;
using UnityEngine;
using UnityEngine.UI;

public class PopupFinish : IScreen
{
	public class Data
	{
		public int rank;

		public Data(int rank)
		{
			this.rank = rank;
		}
	}

	private Text textFinish;
	private Text textOK;
	private Text textNextRank;

	private Button buttonOK;

	private ItemBase itemRanking;
	private ItemBase itemCup;
	private ItemBase itemCoin;
	private ItemBase itemCar;
	private ItemBase itemChest;
	private ItemBase itemCupAll;

	private ItemRankIcon itemRankNow;
	private ItemRankIcon itemRankNext;
	private ItemProgressSlider slider;

	public override void Init(GameObject item)
	{
		buttonOK = UIUtils.getComponent<Button>(item, "Button_OK");
		textOK = UIUtils.getComponent<Text>(buttonOK.gameObject, "Text");
		textFinish = UIUtils.getComponent<Text>(item, "Title/Text");
		textNextRank = UIUtils.getComponent<Text>(item, "CupNext/Text_Next");

		itemRanking = UIUtils.addComponent<ItemBase>(item, "Ranking");
		itemCup = UIUtils.addComponent<ItemBase>(item, "Cup");
		itemCoin = UIUtils.addComponent<ItemBase>(item, "Coin");
		itemCar = UIUtils.addComponent<ItemBase>(item, "Car");
		itemChest = UIUtils.addComponent<ItemBase>(item, "Chest");
		itemCupAll = UIUtils.addComponent<ItemBase>(item, "CupAll");
		itemRankNow = UIUtils.addComponent<ItemRankIcon>(item, "CupNext/Item_Rank_Now");
		itemRankNext = UIUtils.addComponent<ItemRankIcon>(item, "CupNext/Item_Rank_Next");
		slider = UIUtils.addComponent<ItemProgressSlider>(item, "CupNext/ProgressSlider");

		InitTexts();
		InitEvents();
	}

	public override void InitValue(object aData)
	{
		Data data = (Data)aData;

		// data.rank indexes this table, so it must be 0 to 3; a value of 0 shows NUMBER_ONE.
		STR[] orderNames = new STR[] {
			STR.NUMBER_ONE,
			STR.NUMBER_TWO,
			STR.NUMBER_THREE,
			STR.NUMBER_FOUR
		};
		string title = string.Format(StrData.GetStr(STR.RANK_TITLE), StrData.GetStr(orderNames[data.rank]));
		itemRanking.InitValue(new ItemBase.Data(null, title, string.Empty));

		DBGameReward reward = MyGame.data.GetGameReward(data.rank);
		if (reward != null) {
			Reward(reward);
		}

		DBRank currentRank = MyGame.ranks.GetCurrentRank();
		itemRankNow.InitValue(new ItemRankIcon.Data(currentRank.id));

		// Below RANK_26, the next rank icon, progress and remaining-cups text are shown; at
		// RANK_26 or above, the next icon and text are hidden and the slider gets InitValue(1)
		// instead.
		if (currentRank.id < RankID.RANK_26) {
			DBRank nextRank = MyGame.ranks.GetNextRank();
			itemRankNext.InitValue(new ItemRankIcon.Data(nextRank.id));
			itemRankNext.gameObject.SetActive(true);

			int cupCount = MyGame.ranks.GetCupCount();
			// This is the percentage of the next rank's cup target, truncated to an int: 30 cups
			// toward a target of 120 gives 25.
			slider.setProgress((int)((float)cupCount / nextRank.cupCount * 100.0f));
			textNextRank.text = string.Format(StrData.GetStr(STR.NEXT_RANK, nextRank.cupCount - cupCount));
			textNextRank.gameObject.SetActive(true);
		} else {
			itemRankNext.gameObject.SetActive(false);
			slider.InitValue(1);
			textNextRank.gameObject.SetActive(false);
		}

	}

	private void Reward(DBGameReward reward)
	{
		int cup = reward.cup;
		int coin = reward.coin;
		// Unity's int Random.Range excludes its maximum, so the car id is 0 to 14 and the fragment
		// count is 1 or 2.
		CarID carId = (CarID)Random.Range(0, 15);

		int fragCount = Random.Range(1, 3);
		Sprite icon = MyGame.cars.GetIcon(carId);

		MyGame.data.AddCurrency(CurrencyID.CUP, cup);
		MyGame.data.AddCurrency(CurrencyID.COIN, coin);
		MyGame.data.AddCarFragment(carId, fragCount);


		itemCup.InitValue(new ItemBase.Data(null, "+" + cup, string.Empty));
		itemCoin.InitValue(new ItemBase.Data(null, "+" + coin, string.Empty));
		itemCar.InitValue(new ItemBase.Data(icon, "+" + fragCount, string.Empty));
		itemCupAll.InitValue(new ItemBase.Data(null, MyGame.ranks.GetCupCount().ToString(), StrData.GetStr(STR.CUP)));

		// When AddGeneralChest returns ChestID.NONE the chest item is hidden; otherwise the
		// returned id gives its icon and name. A racer chest is added in either case.
		ChestID chestId = MyGame.data.AddGeneralChest();
		MyGame.data.AddRacerChest();
		if (chestId != ChestID.NONE) {
			itemChest.gameObject.SetActive(true);
			Sprite chestIcon = MyGame.chests.GetIcon(chestId);
			string chestName = MyGame.chests.GetName(chestId);
			itemChest.InitValue(new ItemBase.Data(chestIcon, chestName, string.Empty));

		} else {
			itemChest.gameObject.SetActive(false);
		}
	}

	private void InitTexts()
	{
		textFinish.text = StrData.GetStr(STR.FINISH);
		textOK.text = StrData.GetStr(STR.OK);
	}

	private void InitEvents()
	{
		if (buttonOK != null) {
			buttonOK.onClick.AddListener(delegate
				{
					MyGame.soundManager.playButtonDefault();
					BackMainMenu();
					Remove();
				});
		}
	}

	private void BackMainMenu()
	{
		// True marks the coming load as race to menu; the empty scene is loaded and the car model
		// view turned back on before the main panel shows.
		PanelLoading.isGame2Menu = true;
		MySceneManager.LoadEmptyScene();
		ModelShowManager.Instance.View(true);
		UIManager.Instance.ShowPanel(UIConst.PANEL_MAIN);
	}

	public override void Hide()
	{
		
	}

	public override void Show()
	{

	}
}
