/*
 * Serializable row for one chest reward entry; Build creates commonItem from the row's type, item
 * id, quality and count.
 */
using UnityEngine;

[System.Serializable]
public class DBChestReward
{

    public ChestID id;

    public ItemType type;

    public int group;

    public int rate;

    public string itemID;

    public ItemQualityID quality;

    public int count;

    public int fluctuation;

    public CommonItemData commonItem;


    public void Build()
    {
        commonItem = new CommonItemData(type, itemID, quality, count);
    }
}
