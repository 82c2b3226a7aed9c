/*
 * Persists the chest state: four general chest slots, which slot is being opened, the start times
 * of the general and free countdowns, and a daily racer-chest counter. Init fills in defaults, and
 * DoLoad then overwrites them field by field in the order DoSave writes them. ResetNewDay clears
 * only the racer counter and flag. Countdowns are stored as start times; ChestData adds each
 * chest's duration to work out what remains. GetRandomID keeps its own rotation counter, which
 * neither DoLoad nor DoSave touches.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;

using cargame;

public class StoreChestData : StoreData
{
    private const int VERSION = 1;

    private const int CHEST_MAX = 4;
    /// <summary>
    /// Marks that no slot is being opened. -1 can never match a slot index, which runs from 0 to 3.
    /// </summary>
    private const int NO_OPENING = -1;

    private int openingIndex;

    /// <summary>
    /// Times are stored as strings in the invariant culture, so a change of the device's culture
    /// reads them back the same.
    /// </summary>
    private string generalCountdown;
    private string freeCountdown;

    /// <summary>
    /// Has CHEST_MAX slots, each ChestID.NONE when empty. A slot keeps its position, so an emptied
    /// slot in the middle is refilled before later ones.
    /// </summary>
    private ChestID[] generalQueue;

    private const int RACER_MAX = 10;
    private int racerCount;
    private bool isGotRacer;

    private int randomIndex;
    private const int RANDOM_INDEX_MAX = 2;

    public StoreChestData(string fileName)
        : base(fileName)
    {

    }

    public override void Init()
    {
        openingIndex = NO_OPENING;

        generalCountdown = DateTime.Now.ToString(CultureInfo.InvariantCulture);
        freeCountdown    = DateTime.Now.ToString(CultureInfo.InvariantCulture);

        // Init must run before DoLoad, because DoLoad fills this array in place and does not
        // create one.
        generalQueue = new ChestID[CHEST_MAX];
        for (int i = 0; i < generalQueue.Length; i++) {
            generalQueue[i] = ChestID.NONE;
        }
        SetDirty();
    }

    public override void ResetNewDay()
    {
        racerCount = 0;
        isGotRacer = false;
        SetDirty();
    }

    public override void DoLoad(BinaryReader br)
    {
        int version = br.ReadInt32();
        if (version > VERSION) {
            throw new IOException("version not match : " + version + ">" + VERSION);
        }

        openingIndex      = br.ReadInt32();
        generalCountdown  = br.ReadString();
        freeCountdown     = br.ReadString();

        // Reads exactly generalQueue.Length ids, so the slot count must match the count used when
        // the data was saved.
        for (int i = 0; i < generalQueue.Length; i++) {
            int id           = br.ReadInt32();
            generalQueue[i]  = (ChestID)id;
        }

        racerCount = br.ReadInt32();
        isGotRacer = br.ReadBoolean();
    }

    public override void DoSave(BinaryWriter bw)
    {
        bw.Write(VERSION);
        bw.Write(openingIndex);
        bw.Write(generalCountdown);
        bw.Write(freeCountdown);

        for (int i = 0; i < generalQueue.Length; i++) {
            bw.Write((int)generalQueue[i]);
        }
        bw.Write(racerCount);
        bw.Write(isGotRacer);
    }

    /// <summary>
    /// Returns the stored start time, not the end time. FREE has its own timer; every other id,
    /// NONE included, shares the general one.
    /// </summary>
    public DateTime GetCountdown(ChestID id)
    {
        string time = string.Empty;
        switch (id) {
            case ChestID.FREE :
                time = freeCountdown;
            break;
            default :
                time = generalCountdown;
            break;
        }
        return DateTime.Parse(time, CultureInfo.InvariantCulture);
    }

    public void SetCountdown(ChestID id, DateTime time)
    {        
        string timeString = time.ToString(CultureInfo.InvariantCulture);
        switch (id) {
            case ChestID.FREE :
                freeCountdown = timeString;
                break;
            default :
                generalCountdown = timeString;
                break;
        }
        SetDirty();
    }

    /// <summary>
    /// Moves the start time earlier, so the remaining time that ChestData computes shrinks by the
    /// same number of minutes. For example, a start of 10:00 minus 30 becomes 9:30.
    /// </summary>
    public void MinusCountdown(ChestID id, int minutes)
    {
        DateTime countdown = GetCountdown(id);
        DateTime cdTime = countdown.AddMinutes(-minutes);
        SetCountdown(id, cdTime);
    }

    /// <summary>
    /// Yields SILVER twice, then a random chest from GOLD through SUPREME inclusive, and resets the
    /// counter. Starting from 0 the calls go SILVER (0 to 1), SILVER (1 to 2), random (2 to 0). The
    /// +1 is needed because the int Random.Range excludes its upper bound, and the draw relies on
    /// GOLD to SUPREME being consecutive enum values.
    /// </summary>
    public ChestID GetRandomID()
    {            
        ChestID id = ChestID.SILVER;
        if (randomIndex >= RANDOM_INDEX_MAX) {
            randomIndex = 0;
            id = (ChestID)UnityEngine.Random.Range((int)ChestID.GOLD, (int)ChestID.SUPREME + 1);
        } else {
            randomIndex++;
        }
        return id;
    }

    /// <summary>
    /// Restarts the free chest's countdown from now.
    /// </summary>
    public void OpenFree()
    {
        freeCountdown = DateTime.Now.ToString(CultureInfo.InvariantCulture);
        SetDirty();
    }

    /// <summary>
    /// Clears the opening marker and empties the given slot. The index must be within 0 to
    /// CHEST_MAX-1.
    /// </summary>
    public void ResetGeneralOpen(int index)
    {
        openingIndex = NO_OPENING;
        MinusGeneral(index);
        SetDirty();
    }

    public void SetGeneralOpening(int index)
    {
        openingIndex     = index;
        generalCountdown = DateTime.Now.ToString(CultureInfo.InvariantCulture);
        SetDirty();
    }

    public int GetGeneralOpeningIndex()
    {
        return openingIndex;
    }

    public bool HasGeneralChestOpening()
    {
        return openingIndex != NO_OPENING;
    }

    public ChestID[] GetGeneralQueue()
    {        
        return generalQueue;
    }

    /// <summary>
    /// Places the chest in the first empty slot. When every slot is filled nothing changes, though
    /// the record is still marked dirty.
    /// </summary>
    public void AddGeneral(ChestID id)
    {
        for (int i = 0; i < generalQueue.Length; i++) {
            if (generalQueue[i] == ChestID.NONE) {
                generalQueue[i] = id;
                break;
            }
        }
        SetDirty();
    }

    public bool IsGeneralFull()
    {
        foreach (ChestID id in generalQueue){
            if (id == ChestID.NONE){
                return false;
            }
        }
        return true;
    }

    private void MinusGeneral(int index)
    {
        generalQueue[index] = ChestID.NONE;
    }

    /// <summary>
    /// Counts up to RACER_MAX and stops there. CanOpenRacer turns true once 10 is reached and stays
    /// true until OpenRacer or the next ResetNewDay.
    /// </summary>
    public void AddDailyCount()
    {
        if (racerCount < RACER_MAX) {
            racerCount++;
            SetDirty();
        }
    }

    public int GetRacerCount()
    {
        return racerCount;
    }

    public bool CanOpenRacer()
    {
        return !isGotRacer && racerCount >= RACER_MAX;
    }

    public void OpenRacer()
    {
        isGotRacer = true;
        SetDirty();
    }

    public bool IsGotRacer()
    {
        return isGotRacer;
    }
}
