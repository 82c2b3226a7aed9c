/*
 * Keeps a day number from TimeUtil and one time string per TimerManager.DataType. It saves them as
 * the version, the day, a count, then pairs of a 32-bit id and a length-prefixed string. IsNewDay
 * compares the stored day with today, and UpdateLastDay records today.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;

using cargame;

/// <summary>
/// Saved last day played and the update time of each timer.
/// </summary>
public class StoreTimeData : StoreData
{
    private const int VERSION = 1;

    private int lastDay;

    /// <summary>
    /// Times are strings in the invariant culture, as in StoreChestData.
    /// </summary>
    private Dictionary<TimerManager.DataType, string> updateTimes;

    public StoreTimeData(string fileName)
        : base(fileName)
    {
        updateTimes = new Dictionary<TimerManager.DataType, string>();
    }

    public override void Init()
    {
        lastDay = TimeUtil.GetTimeSpanDays();

        // Every timer starts at the moment of the new game, so refills count from the first
        // launch.
        foreach (TimerManager.DataType type in Enum.GetValues(typeof(TimerManager.DataType))) {
            updateTimes[type] = DateTime.Now.ToString(CultureInfo.InvariantCulture);
        }
        SetDirty();
    }

    public override void DoLoad(BinaryReader br)
    {
        int version = br.ReadInt32();
        if (version > VERSION) {
            throw new IOException("version not match : " + version + ">" + VERSION);
        }

        lastDay = br.ReadInt32();

        int count = br.ReadInt32();
        for (int i = 0; i < count; i++) {
            TimerManager.DataType type = (TimerManager.DataType)br.ReadInt32();
            // Loaded times replace the ones Init stamped, and types the file lacks keep the
            // new-game time.
            updateTimes[type] = br.ReadString();
        }
    }

    public override void DoSave(BinaryWriter bw)
    {
        bw.Write(VERSION);
        bw.Write(lastDay);
        bw.Write(updateTimes.Count);

        foreach (KeyValuePair<TimerManager.DataType, string> pair in updateTimes) {
            bw.Write((int)pair.Key);
            bw.Write(pair.Value);
        }
    }

    public bool IsNewDay()
    {
        return lastDay != TimeUtil.GetTimeSpanDays();
    }

    public void UpdateLastDay()
    {
        lastDay = TimeUtil.GetTimeSpanDays();
        SetDirty();
    }

    public string GetPowerUpdateTime(TimerManager.DataType type)
    {
        // The indexer throws KeyNotFoundException for a type that neither Init nor the file
        // supplied.
        return updateTimes[type];
    }

    public void SetPowerUpdateTime(TimerManager.DataType type, string time)
    {
        updateTimes[type] = time;
        SetDirty();
    }
}
