/*
 * Serializable row of game constants, such as starting coin, gem and power amounts, and caps.
 */
using UnityEngine;

[System.Serializable]
public class DBGameConst
{
    public int INITIAL_COIN;

    public int INITIAL_GEM;

    public int INITIAL_POWER;

    public int POWER_MAX;

    public int LEVEL_MAX;

    public int OPEN_LEVEL;

    public int WATCH_VIDEO_MINUS_MINUTES;
}
