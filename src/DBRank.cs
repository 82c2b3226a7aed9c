/*
 * Serializable row giving a rank's id, name, icon, level, and cup and gem counts.
 */
using UnityEngine;

[System.Serializable]
public class DBRank
{
    public RankID id;

    public STR name;

    public string icon;

    public int level;

    public int cupCount;

    public int gemCount;
}
