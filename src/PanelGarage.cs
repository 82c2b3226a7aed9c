/*
 * Runs the garage screen, where the player picks and upgrades cars. Init finds the buttons and the
 * two upgrade-cost items, builds one tab per car from MyGame.cars and then hooks up the events.
 * carIndex is the shared selection. Selecting a tab, Use and Upgrade each change that selection or
 * the saved data and then call UpdateView. UpdateView rebuilds button visibility, the info panel,
 * every tab's status and the cost display from MyGame.data and MyGame.upgrades. Show starts from
 * the car currently in use.
 */
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class PanelGarage : IScreen {
	Text textBack;
	Text textUse;
	Text textUpgrade;
	Text textMax;
	Button buttonBack;
	Button buttonUse;
	Button buttonUpgrade;
	Button buttonMax;

	GameObject infoRoot;

	// info
	InfoCar info;
	TabGroupItem tabGroupItem;
	/// <summary>
	/// Tab position of the selected car. It is turned into a CarID through
	/// MyGame.cars.GetCarIDByIndex wherever data is needed.
	/// </summary>
	int carIndex;

	ItemBase itemFragment;
		ItemBase itemPrice;
	public override void Init(GameObject item) {
		// btns
		GameObject buttons = UIUtils.getGameObject(item, "Buttons");
		buttonBack = UIUtils.getComponent<Button>(buttons, "Button_Back");
		textBack = UIUtils.getComponent<Text>(buttonBack.gameObject, "Text");
		buttonUse = UIUtils.getComponent<Button>(buttons, "Button_Use");
		textUse = UIUtils.getComponent<Text>(buttonUse.gameObject, "Text");
		buttonUpgrade = UIUtils.getComponent<Button>(buttons, "Button_Upgrade");
		textUpgrade = UIUtils.getComponent<Text>(buttonUpgrade.gameObject, "Text");
		buttonMax = UIUtils.getComponent<Button>(buttons, "Button_Max");
		textMax = UIUtils.getComponent<Text>(buttonMax.gameObject, "Text");
		
		infoRoot = UIUtils.getGameObject(item, "Info_Root");

		itemFragment = UIUtils.addComponent<ItemBase>(item, "Upgrade/Item_Base_Fragment", null);
		itemPrice = UIUtils.addComponent<ItemBase>(item, "Upgrade/Item_Base_Price", null);
		
		CreateTabs(item);
		InitTexts();
		InitEvents();
	}
	
	public override void InitValue(System.Object data){}
	
	void InitTexts() {
		textBack.text = StrData.GetStr(STR.BACK);
		textUse.text = StrData.GetStr(STR.USE);
		textUpgrade.text = StrData.GetStr(STR.UPGRADE);
		textMax.text = StrData.GetStr(STR.LEVEL_MAX);
	}
	
	void InitEvents() {
		// Tab clicks go through SelectCar, which stores the index, moves the highlight, swaps the
		// 3D model and refreshes the view.
		tabGroupItem.OnTabSelected = (index) => {
			MyGame.soundManager.playButtonDefault ();
			SelectCar(index);			
		};
		
		buttonBack.onClick.AddListener(()=>{
			MyGame.soundManager.playSound(SoundType.Back);
			MyGame.uiManager.ShowPanel(UIConst.PANEL_MAIN);
		});
		
		buttonUse.onClick.AddListener(()=>{
			MyGame.soundManager.playButtonDefault ();
			UseCar();
		});
		
		buttonUpgrade.onClick.AddListener(()=>{
			MyGame.soundManager.playButtonDefault ();
			CarID carID = MyGame.cars.GetCarIDByIndex(carIndex);
			// The upgrade button stays clickable even when it is grayed out, so this check is what
			// actually blocks an upgrade that can't be paid for. Sound and effect play only when
			// the upgrade goes through.
			if (MyGame.upgrades.CanUpgrade(carID)) {
				UpgradeCar();
				MyGame.soundManager.playSound (SoundType.LevelUp);
				ModelShowManager.Instance.ShowLevelUpEffect ();
			}
		});
	}
	
	public override void Show() {
		UIManager.Instance.ShowTopBar();
		// Casts the used car's ID to int and uses that number as the tab index.
		carIndex = (int)MyGame.data.GetUsedCarID();
		UpdateView();
		tabGroupItem.SetSelected (carIndex);
		tabGroupItem.RefreshBar ();
	}
	
	public override void Hide() {
	}

	private void CreateTabs(GameObject root) {
		// At Init time carIndex still holds its default 0, so the first tab is selected until Show
		// selects the used car.
		TabGroupItem.Data data = new TabGroupItem.Data (225, 126, "Item_Car");
		tabGroupItem = UIUtils.addComponent<TabGroupItem>(root, "tabs", data);
		int count = MyGame.cars.GetCarCount();
		for (int i = 0; i < count; ++i) {
			CarID carID = MyGame.cars.GetCarIDByIndex(i);
			Sprite icon = MyGame.cars.GetIcon(carID);
			tabGroupItem.addTab (i, icon, string.Empty, TabIconItem.Status.NotOwn);
		}
		tabGroupItem.SetSelected(carIndex);
		tabGroupItem.Refresh(count);
	}

	void SelectCar(int carIndex) {
		this.carIndex = carIndex;
		tabGroupItem.SetSelected(carIndex);
		ModelShowManager.Instance.ShowCar (MyGame.cars.GetCarIDByIndex (carIndex));
		UpdateView();
	}
	
	void UpdateView() {
		CarID carID = MyGame.cars.GetCarIDByIndex(carIndex);
		bool isUsed = MyGame.data.IsCarUsed(carID);
		bool isOwned = MyGame.data.IsCarOwned(carID);
		bool isLevelMax = MyGame.upgrades.IsLevelMax(carID);
		bool isUnlock = MyGame.cars.IsUnlocked(carID);

		RefreshButtons(carID, isOwned, isUsed, isUnlock, isLevelMax);
		RefreshInfo(carIndex);
		RefreshIconItems();
		// The cost row shows only when the upgrade button is visible: the car is owned, in use and
		// below max level.
		RefreshUpgrade(carID, isOwned && isUsed && !isLevelMax);
	}
	
	void RefreshButtons(CarID carID, bool isOwned, bool isUsed, bool isUnlock, bool isLevelMax) {
		// Use appears only for an owned and unlocked car that is not already in use. Upgrade
		// appears only for the car in use that is below max level. Max appears whenever the level
		// cap is reached.
		buttonUse.gameObject.SetActive(isOwned && !isUsed && isUnlock);
		buttonUpgrade.gameObject.SetActive(isOwned && isUsed && !isLevelMax);
		buttonMax.gameObject.SetActive(isLevelMax);

		// Grays the upgrade button's image, without hiding it, when CanUpgrade fails.
		if (MyGame.upgrades.CanUpgrade(carID)) {
			SpriteManager.Instance.ImageToNormal(buttonUpgrade.image);
		} else {
			SpriteManager.Instance.ImageToGray(buttonUpgrade.image);
		}
	}
	
	void RefreshInfo(int index) {
		// The info widget is loaded once, on first refresh, and reused after that; later calls
		// only feed it new data.
		if (info == null) {
			info = MyGame.uiManager.loadInfo<InfoCar>(infoRoot.transform, "Info_Car", null);
		}
		InfoCar.Data d = new InfoCar.Data(MyGame.cars.GetCarIDByIndex(index));
		info.InitValue(d);
	}
	
	void RefreshIconItems () {
		int count = MyGame.cars.GetCarCount();
		for (int i = 0; i < count; ++i) {
			CarID id = MyGame.cars.GetCarIDByIndex(i);
			TabIconItem.Status status = TabIconItem.Status.NotOwn;
			bool isUnlock = MyGame.cars.IsUnlocked(id);
			bool isUsed = MyGame.data.IsCarUsed(id);
			bool isOwned = MyGame.data.IsCarOwned(id);
			// Status priority is Locked, then Using, then Owned, with NotOwn as the fallback, so a
			// locked car shows Locked even if it is owned.
			if (!isUnlock) {
				status = TabIconItem.Status.Locked;
			} else if (isUsed) {
				status = TabIconItem.Status.Using;
			} else if (isOwned) {
				status = TabIconItem.Status.Owned;
			}
			tabGroupItem.SetTabStatus(i, status);
			
			string tabInfo = string.Empty;
			// Only locked cars get info text: the localized unlock message with the name of the
			// rank the car needs filled in. Other tabs get an empty string.
			if (!MyGame.cars.IsUnlocked(id)) {
				RankID rankID = MyGame.cars.GetCarByID(id).useRank;
				STR strRankName = MyGame.ranks.GetName(rankID);
				tabInfo = string.Format(StrData.GetStr (STR.UNLOCKCAR), StrData.GetStr (strRankName));
			}
			tabGroupItem.SetTabInfo(i, tabInfo);
		}
	}

	void RefreshUpgrade(CarID carID, bool isShow) {
		if (isShow) {
			DBCarUpgrade upgrade = MyGame.upgrades.GetData(carID);
			SetFragment(carID, upgrade);
			SetPrice(carID, upgrade);
		}
		itemFragment.gameObject.SetActive(isShow);
		itemPrice.gameObject.SetActive(isShow);
	}
	
	void SetFragment(CarID id, DBCarUpgrade data) {
		Sprite fragmentIcon = MyGame.cars.GetIcon(id);
		int own = MyGame.data.GetCarFragmentCount(id);
		int cost = data.fragment;
		bool isCan = own >= cost;
		string color = isCan ? "00ff00" : "ff0000";
		// Uses Unity rich text to color the owned amount green when it covers the cost and red
		// when it does not. For example, owning 3 of 5 fragments gives
		// "<color=#ff0000>3</color>/5".
		string count = string.Format("<color=#{0}>{1}</color>/{2}", color, own, cost);
		itemFragment.InitValue(new ItemBase.Data(fragmentIcon, count, string.Empty));
	}
	
	void SetPrice(CarID id, DBCarUpgrade data) {
		Sprite currencyIcon = MyGame.currencys.GetIcon(data.currencyID);
		int own = MyGame.data.GetCurrency(data.currencyID);
		int cost = data.currencyCount;
		bool isCan = own >= cost;
		string color = isCan ? "00ff00" : "ff0000";
		string count = string.Format("<color=#{0}>{1}</color>/{2}", color, own, cost);
		itemPrice.InitValue(new ItemBase.Data(currencyIcon, count, string.Empty));
	}

	void UseCar() {
		CarID carID = MyGame.cars.GetCarIDByIndex (carIndex);
		// Only an owned car can be made the used car. The view refreshes either way.
		if (MyGame.data.IsCarOwned (carID)) {
			MyGame.data.SetUsedCarID (carID);
		}
		UpdateView ();
	}

	void UpgradeCar() {
		CarID carID = MyGame.cars.GetCarIDByIndex(carIndex);
		DBCarUpgrade upgrade = MyGame.upgrades.GetData(carID);
		// Spends the currency and fragments for the current level's upgrade entry before raising
		// the level. UpdateView then reads the next level's costs.
		MyGame.data.ConsumeCurrency(upgrade.currencyID, upgrade.currencyCount);
		MyGame.data.MinusCarFragment(carID, upgrade.fragment);
		MyGame.data.AddCarLevel(carID);
		UpdateView();
	}
}
