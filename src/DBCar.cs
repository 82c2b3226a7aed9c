/*
 * Serializable row describing one car: its id, icon and prefab names, unlock level and rank, and a
 * min–max range for each of five stats.
 */
using UnityEngine;

[System.Serializable]
public class DBCar
{

    public CarID id;

    public string icon;

    public STR name;

    public string prefab;

    public int useLevel;

    public RankID useRank;

    public int powerMin;
    public int powerMax;

    public int weightMin;
    public int weightMax;

    public int speedMin;
    public int speedMax;

    public int nitroMin;
    public int nitroMax;

    public int handlingMin;
    public int handlingMax;


}
