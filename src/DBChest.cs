/*
 * Serializable row giving a chest's id, icon name, time and name.
 */
using UnityEngine;

[System.Serializable]
public class DBChest
{
    public ChestID id;

    public string icon;

    public int time;

    public STR name;
}
