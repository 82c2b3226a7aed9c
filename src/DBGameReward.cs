/*
 * Serializable row pairing a rank value with cup and coin amounts.
 */
using UnityEngine;

[System.Serializable]
public class DBGameReward
{
    public int rank;

    public int cup;

    public int coin;
}
