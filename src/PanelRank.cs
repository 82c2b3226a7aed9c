/*
 * Shows the rank list with a back button. Init creates one ItemRank per rank from MyGame.ranks,
 * and every Show or reward claim refills those items from the data.
 */
using cargame;
using UnityEngine;
using UnityEngine.UI;

public class PanelRank : IScreen
{
	private Text textTitle;
	private Button buttonBack;

	private System.Collections.Generic.List<DBRank> ranks;
	private System.Collections.Generic.List<ItemRank> items;
	private int rankIndex;

	public override void Init(GameObject item)
	{
		buttonBack = UIUtils.getComponent<Button>(item, "Button_Back");
		textTitle = UIUtils.getComponent<Text>(item, "Text_Title");

		GameObject content = UIUtils.getGameObject(item, "Items/Scroll View/Viewport/Content");

		CreateItems(content);

		InitTexts();
		InitEvents();
	}

	public override void InitValue(object data)
	{

	}

	private void InitTexts()
	{
		textTitle.text = StrData.GetStr(STR.RANK);
	}

	private void InitEvents()
	{
		buttonBack.onClick.AddListener(delegate
			{				
				MyGame.soundManager.playSound(SoundType.Back);
				MyGame.uiManager.ShowPanel(UIConst.PANEL_MAIN);
			});
	}

	public override void Show()
	{
		UIManager.Instance.ShowTopBar();

		UpdateView();
	}

	public override void Hide()
	{

	}

	private void UpdateView()
	{
		RefreshItems();
	}

	private void CreateItems(GameObject root)
	{
		ranks = MyGame.ranks.GetRanks();
		items = new System.Collections.Generic.List<ItemRank>();

		for (int i = 0; i < ranks.Count; i++) {
			ItemRank item = MyGame.uiManager.loadItem<ItemRank>(root.transform, "Item_Rank");
			item.SetButtonGetEvent(OnGetReward);
			items.Add(item);
		}
	}

	private void RefreshItems()
	{
		for (int i = 0; i < ranks.Count; i++) {
			// Items are filled in reverse rank order: with 3 ranks, item 0 shows ranks[2] and item
			// 2 shows ranks[0].
			int index = ranks.Count - 1 - i;
			ItemRank.Data data = new ItemRank.Data(ranks[index].id);
			items[i].InitValue(data);

			// The RANK_0 entry is hidden rather than removed, so the item count still matches
			// ranks.Count.
			if (ranks[index].id == RankID.RANK_0) {
				items[i].gameObject.SetActive(false);
			}
		}
	}

	private void OnGetReward(RankID id)
	{
		// The claim is applied to the data layer first, then UpdateView redraws every item so the
		// claimed state shows, and then the claim is reported.
		MyGame.data.GetRankReward(id);
		UpdateView();

		UmengManager.GetRankReward(id);
	}
}
