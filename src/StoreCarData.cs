/*
 * Persists the player's per-car progress (ownership, fragment count and upgrade level) and the id
 * of the car in use, as a versioned binary record. Init makes the starting car owned: the debug
 * test car when CAR_TEST is set, otherwise XIEYANG. DoLoad then lays stored entries over the
 * dictionary, and DoSave writes them back in the same field order. Each mutator calls SetDirty so
 * the base StoreData knows the record changed.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

using cargame;

public class StoreCarData : StoreData
{
    /// <summary>
    /// DoSave writes this first. DoLoad rejects any higher number and passes lower ones to
    /// Data.Load, so version 1 records without the owned flag still read.
    /// </summary>
    private const int VERSION = 2;

    private CarID usedCarID;
    /// <summary>
    /// Holds an entry for each car with any progress. An entry can have owned false when only
    /// fragments were collected.
    /// </summary>
    private Dictionary<CarID, Data> carData;

    public StoreCarData(string fileName)
        : base(fileName)
    {
        carData = new Dictionary<CarID, Data>();
    }

    public override void Init()
    {
        if (GameDebug.Instance.CAR_TEST){
            usedCarID = GameDebug.Instance.testCar;
        }else{
            usedCarID = CarID.XIEYANG;
        }

        AddCar(usedCarID);
        SetDirty();
    }
    
    /// <summary>
    /// Reads fields in the order DoSave writes them: version, used car, entry count, then for each
    /// entry the car id followed by Data's fields. A stored entry replaces one seeded by Init
    /// instead of adding a duplicate key. Entries that are not in the stream are kept.
    /// </summary>
    public override void DoLoad(BinaryReader br)
    {
        int version = br.ReadInt32();
        if (version > VERSION) {
            throw new IOException("version not match : " + version + ">" + VERSION);
        }

        usedCarID = (CarID)br.ReadInt32();

        int count   = br.ReadInt32();
        for (int i = 0; i < count; i++) {
            CarID id = (CarID)br.ReadInt32();
            Data data = new Data();
            data.Load(br, version);

            if (carData.ContainsKey(id)) {
                carData[id] = data;
            } else {
                carData.Add(id, data);
            }
        }
    }

    public override void DoSave(BinaryWriter bw)
    {
        bw.Write(VERSION);
        bw.Write((int)usedCarID);
        bw.Write(carData.Count);

        foreach (KeyValuePair<CarID, Data> pair in carData) {
            bw.Write((int)pair.Key);
            pair.Value.Save(bw);
        }
    }

    /// <summary>
    /// The UNLOCK_CARS debug switch reports every car as owned. Otherwise the car needs an entry
    /// whose owned flag is set.
    /// </summary>
    public bool isOwned(CarID id)
    {
        if (GameDebug.Instance.UNLOCK_CARS) {
            return true;
        }
        return carData.ContainsKey(id) && carData[id].owned;
    }

    /// <summary>
    /// Creates the entry if it is missing and sets owned. The fragment count and level of an
    /// existing entry are kept, and nothing is marked dirty when the car was already owned.
    /// </summary>
    public void AddCar(CarID id)
    {
        if (!carData.ContainsKey(id)) {
            carData.Add(id, new Data());
        }
        if (!carData[id].owned) {
            carData[id].owned = true;
            SetDirty();
        }
    }

    /// <summary>
    /// Fragments can exist for a car that isn't owned: their entry stays unowned until AddCar.
    /// </summary>
    public void AddFragment(CarID id, int count)
    {
        if (!carData.ContainsKey(id)) {
            carData.Add(id, new Data());
        }
        int current = GetFragmentCount(id);
        current += count;

        SetFragmentCount(id, current);
    }

    /// <summary>
    /// Goes through SetFragmentCount, which creates an entry for a car that has none. The result is
    /// stored as computed, with no floor: 3 minus 5 stores -2.
    /// </summary>
    public void MinusFragment(CarID id, int count)
    {
        int current = GetFragmentCount(id);        
        current -= count;        

        SetFragmentCount(id, current);
    }

    private void SetFragmentCount(CarID id, int count)
    {
        if (!carData.ContainsKey(id)) {
            carData.Add(id, new Data());
        }        
        carData[id].fragmentCount = count;

        SetDirty();
    }

    /// <summary>
    /// A car with no entry reports 0 rather than throwing.
    /// </summary>
    public int GetFragmentCount(CarID id)
    {
        if (carData.ContainsKey(id)) {
            return carData[id].fragmentCount;
        }
        return 0;
    }

    public CarID GetUsedCarID()
    {
        return usedCarID;
    }

    public void SetUsedCarID(CarID id)
    {
        usedCarID = id;
        SetDirty();
    }
    
    public int GetLevel(CarID id)
    {
        if (carData.ContainsKey(id)) {
            return carData[id].level;
        }
        return 0;
    }

    /// <summary>
    /// Needs an existing entry for the car, because the dictionary indexer throws
    /// KeyNotFoundException otherwise. No cap on the level is applied here.
    /// </summary>
    public void AddLevel(CarID id)
    {
        carData[id].level++;
        SetDirty();
    }

    /// <summary>
    /// One car's stored progress. Its fields are written and read in the order fragmentCount,
    /// level, owned.
    /// </summary>
    public class Data
    {
        public int fragmentCount;
        public int level;
        public bool owned;

        public Data()
        {

        }

        public void Save(BinaryWriter bw)
        {
            bw.Write(fragmentCount);
            bw.Write(level);
            bw.Write(owned);
        }

        /// <summary>
        /// Version 1 saved no owned flag: every entry then was an owned car.
        /// </summary>
        public void Load(BinaryReader br, int version)
        {
            fragmentCount = br.ReadInt32();
            level         = br.ReadInt32();
            // From version 2 on, the flag is read from the stream. The short-circuit skips that
            // read for older versions, whose next bytes belong to the following entry.
            owned         = version < 2 || br.ReadBoolean();
        }
    }
}
