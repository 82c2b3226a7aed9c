/*
 * Serializable row giving a currency's id, name, icon and text sprite.
 */
using UnityEngine;

[System.Serializable]
public class DBCurrency
{

    public CurrencyID id;

    public STR name;

    public string icon;

    public string textsprite;
}
