/*
 * Keeps a set of rank ids and saves it as a version number, a count, and one 32-bit id per rank.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

using cargame;

/// <summary>
/// Saved set of ranks whose reward was taken.
/// </summary>
public class StoreRankData : StoreData
{
    private const int VERSION = 1;

    private HashSet<RankID> gotRanks;

    public StoreRankData(string fileName)
        : base(fileName)
    {
        gotRanks = new HashSet<RankID>();
    }

    public override void Init()
    {
        gotRanks.Clear();
        SetDirty();
    }

    public override void DoLoad(BinaryReader br)
    {
        int version = br.ReadInt32();
        if (version > VERSION) {
            throw new IOException("version not match : " + version + ">" + VERSION);
        }

        int count = br.ReadInt32();
        // Ids are added to what the set already holds; Init clears it first, and duplicates
        // collapse into one.
        for (int i = 0; i < count; i++) {
            gotRanks.Add((RankID)br.ReadInt32());
        }
    }

    public override void DoSave(BinaryWriter bw)
    {
        bw.Write(VERSION);
        bw.Write(gotRanks.Count);

        foreach (RankID id in gotRanks) {
            bw.Write((int)id);
        }
    }

    public bool IsGot(RankID id)
    {
        return gotRanks.Contains(id);
    }

    public void Got(RankID id)
    {
        // Only a rank not yet in the set marks the data dirty, so repeat calls cause no save.
        if (gotRanks.Add(id)) {
            SetDirty();
        }
    }
}
