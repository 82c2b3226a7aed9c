using UnityEngine;

/// <summary>
/// Switches for testing. All are off in a normal game but SHOW_UNITY_AD.
/// </summary>
public class GameDebug
{
    public static readonly GameDebug Instance = new GameDebug();

    public bool UNLOCK_CARS = false;
    public bool UPGRADE_INFINITE = false;
    public bool CHEST_INFINITE = false;
    public bool CLEAR_STORAGE = false;
    public bool RANK_TEST = false;
    public bool CAR_TEST = false;
    public bool SHOW_UNITY_AD = true;

    /// <summary>
    /// The rank used while RANK_TEST is on.
    /// </summary>
    public RankID testRank = RankID.RANK_0;

    /// <summary>
    /// The car equipped on a new game while CAR_TEST is on.
    /// </summary>
    public CarID testCar = CarID.XIEYANG;
}
