/*
 * Shows one rank reward row: rank icon, name, cup and gem amounts, and a status that can be
 * collected, a next-rank hint or a collect button. InitValue compares the player's cup total and
 * current rank with this row's rank. The collect button reports the stored id to the handler set
 * through SetButtonGetEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemRank :  IScreen
{
	public class Data {
		public RankID id;

		public Data(RankID id) 
		{
			this.id = id;
		}
	}

	private ItemRankIcon itemIcon;
	private ItemBase itemCup;
	private ItemBase itemGem;
	private Image imageGot;
	private Text textNext;
	private Text textName;
	private Text textGet;
	private Button buttonGet;

	private RankID id;
	private Action<RankID> onButtonGet;

	public override void Init(GameObject item)
	{
		itemIcon = UIUtils.addComponent<ItemRankIcon>(item, "Item_RankIcon");
		itemCup = UIUtils.addComponent<ItemBase>(item, "Item_Base_Cup");
		itemGem = UIUtils.addComponent<ItemBase>(item, "Item_Base_Gem");

		imageGot = UIUtils.getComponent<Image>(item, "Image_Got");
		textName = UIUtils.getComponent<Text> (item, "Text_Name");
		textNext = UIUtils.getComponent<Text>(item, "Text_Next");

		buttonGet = UIUtils.getComponent<Button>(item, "Button_Get");
		textGet = UIUtils.getComponent<Text> (buttonGet.gameObject, "Text");

		InitEvents ();
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;
		
		id = d.id;

		int cupCount = MyGame.ranks.GetCupCount ();

		DBRank current = MyGame.ranks.GetCurrentRank ();
		DBRank dbRank = MyGame.ranks.GetRankByID(d.id);

		itemIcon.InitValue(new ItemRankIcon.Data(dbRank.id));
		textName.text = StrData.GetStr (MyGame.ranks.GetName (dbRank.id));
		textGet.text = StrData.GetStr (STR.COLLECT);

		itemCup.InitValue (new ItemBase.Data (null, dbRank.cupCount.ToString (), string.Empty));
		itemGem.InitValue (new ItemBase.Data (null, dbRank.gemCount.ToString (), string.Empty));

		bool isGot = MyGame.data.IsGotRank(dbRank.id);
		imageGot.gameObject.SetActive (isGot);

		// The hint appears only on the rank just after the current one by enum value. For example,
		// with current rank 2, this row 3, a requirement of 500 cups and 320 held, it shows 180
		// cups to go.
		textNext.gameObject.SetActive (!isGot && (int)current.id + 1 == (int)dbRank.id);
		if (textNext.gameObject.activeSelf) {
			textNext.text = string.Format (StrData.GetStr (STR.NEXT_RANK, dbRank.cupCount - cupCount));
		}

		// Collecting needs the cup requirement met and the reward not yet taken.
		buttonGet.gameObject.SetActive (!isGot && cupCount >= dbRank.cupCount);
	}

	public void SetButtonGetEvent(Action<RankID> action) {
		onButtonGet = action;
	}

	/// <summary>
	/// Init calls this once. Each further call adds another listener, so a single click would fire
	/// the handler more than once.
	/// </summary>
	public void InitEvents() {
		buttonGet.onClick.AddListener(() => {
			if (onButtonGet != null) {
				onButtonGet (id);
			}
		});
	}

	public override void Hide()
	{
	}

	public override void Show()
	{
	}
}
