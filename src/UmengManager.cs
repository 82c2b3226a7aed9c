using UnityEngine;

/// <summary>
/// Reports game events to Umeng analytics, with the id's name as the label.
/// </summary>
public class UmengManager
{
    public static void GetChest(ChestID id)
    {
        Umeng.Analytics.Event("GetChest", id.ToString());
    }

    public static void OpenChest(ChestID id)
    {
        Umeng.Analytics.Event("OpenChest", id.ToString());
    }

    public static void StartLevel(SceneID id)
    {
        Umeng.Analytics.StartLevel(id.ToString());
    }

    public static void UseCar(CarID id)
    {
        Umeng.Analytics.Event("UseCar", id.ToString());
    }

    public static void GetRankReward(RankID id)
    {
        Umeng.Analytics.Event("GetRankReward", id.ToString());
    }
}
