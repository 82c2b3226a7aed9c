/*
 * Handles the chest opening popup. InitValue takes the chest id, adds each of that chest's rewards
 * to the player's data at once, then hands the list to ChestShowManager with Remove as the
 * callback that closes the popup.
 */
using cargame;
using UnityEngine;
using UnityEngine.UI;

public class PopupChestShow : IScreen
{
    public class Data
    {
        public ChestID id;

        public Data(ChestID id)
        {
            this.id = id;
        }
    }

	private Button buttonAny;

	public override void Init(GameObject item)
	{
		buttonAny = UIUtils.getComponent<Button>(item, "Button_Any");

		InitEvents();
	}

	public override void InitValue(object aData)
	{
        Data data = (Data)aData;
        System.Collections.Generic.List<CommonItemData> itemList = MyGame.chests.GetRewards(data.id);

        foreach (CommonItemData item in itemList)
        {
            MyGame.data.AddCommonItem(item);
        }

        ChestShowManager.Instance.Show(data.id, itemList, Remove);
	}

	private void InitEvents()
	{
		if (buttonAny != null) {
			buttonAny.onClick.AddListener(delegate
				{
					MyGame.soundManager.playButtonDefault();
					// Each tap only advances ChestShowManager's reveal, because the rewards were
					// already granted in InitValue.
					ChestShowManager.Instance.Next();
				});
		}
	}

	public override void Hide()
	{

	}

	public override void Show()
	{

	}
}
