/*
 * Serializable row: an upgrade level's currency cost and fragment count.
 */
using UnityEngine;

[System.Serializable]
public class DBCarUpgrade
{

    public int level;

    public CurrencyID currencyID;

    public int currencyCount;

    public int fragment;

}
