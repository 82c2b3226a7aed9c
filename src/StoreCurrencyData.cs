/*
 * Keeps the count of each CurrencyID and saves it through StoreData. The format is a version
 * number, a pair count, then id and amount pairs, all as 32-bit ints. Each change marks the data
 * dirty so that the next AutoSave writes it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

using cargame;

/// <summary>
/// Saved count of each currency.
/// </summary>
public class StoreCurrencyData : StoreData
{
    private const int VERSION = 1;

    private Dictionary<CurrencyID, int> currencies;

    public StoreCurrencyData(string fileName)
        : base(fileName)
    {
        currencies = new Dictionary<CurrencyID, int>();
    }

    public override void Init()
    {
        // Every id gets an entry first. MONEY and CUP stay at 0, and the others take their
        // starting amounts from the game constants.
        foreach (CurrencyID id in Enum.GetValues(typeof(CurrencyID))) {
            currencies[id] = 0;
        }

        DBGameConst consts = MyGame.consts.GetData();
        currencies[CurrencyID.COIN]  = consts.INITIAL_COIN;
        currencies[CurrencyID.GEM]   = consts.INITIAL_GEM;
        currencies[CurrencyID.POWER] = consts.INITIAL_POWER;
        SetDirty();
    }

    public override void DoLoad(BinaryReader br)
    {
        int version = br.ReadInt32();
        // Files of an older or equal version load; a newer one throws before any count is read.
        if (version > VERSION) {
            throw new IOException("version not match : " + version + ">" + VERSION);
        }

        int count = br.ReadInt32();
        for (int i = 0; i < count; i++) {
            CurrencyID id = (CurrencyID)br.ReadInt32();
            // Loaded pairs overwrite the Init defaults, and ids the file lacks keep those
            // defaults.
            currencies[id] = br.ReadInt32();
        }
    }

    public override void DoSave(BinaryWriter bw)
    {
        bw.Write(VERSION);
        bw.Write(currencies.Count);

        foreach (KeyValuePair<CurrencyID, int> pair in currencies) {
            bw.Write((int)pair.Key);
            bw.Write(pair.Value);
        }
    }

    public int GetCurrencyValue(CurrencyID id)
    {
        int value;
        if (currencies.TryGetValue(id, out value)) {
            return value;
        }
        return 0;
    }

    public void SetCurrencyValue(CurrencyID id, int value)
    {
        currencies[id] = value;
        SetDirty();
    }

    public void AddCurrency(CurrencyID id, int count)
    {
        SetCurrencyValue(id, GetCurrencyValue(id) + count);
    }

    /// <summary>
    /// Does not check the balance; callers do.
    /// </summary>
    public void ConsumeCurrency(CurrencyID id, int count)
    {
        // Consuming more than the balance leaves a negative count.
        SetCurrencyValue(id, GetCurrencyValue(id) - count);
    }
}
