/*
 * Maps the player's cup count to a row of the rank table, and exposes rank lookups, icons, names
 * and levels. The current rank is derived on each call from the CUP currency, unless the RANK_TEST
 * debug switch pins it to a test rank. IsMax and GetNextRank work on RankID values as numbers,
 * while the cup lookup walks the rows in table order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace cargame
{
    public class RankData
    {
        private int rankCount;
        private List<DBRank> dbRanks;
        private Dictionary<RankID, DBRank> map;

        public RankData()
        {
            dbRanks  = MyGame.GameDB.DBRanks;

            map = new Dictionary<RankID, DBRank>();
            foreach (DBRank data in dbRanks) {
                map.Add(data.id, data);
            }

            rankCount = dbRanks.Count;
        }

        public bool IsMax()
        {
            // Compares enum values, so PLATINUMi and every later id count as the top rank.
            return GetCurrentRank().id >= RankID.PLATINUMi;
        }

        public List<DBRank> GetRanks()
        {
            return dbRanks;
        }

        public DBRank GetCurrentRank()
        {
            if (GameDebug.Instance.RANK_TEST){
                RankID testRank = GameDebug.Instance.testRank;                
                return GetRankByID(testRank);
            }

            int cupCount = MyGame.ranks.GetCupCount();
            DBRank data = GetRankByCupCount(cupCount);
            return data;
        }

        public int GetCupCount()
        {
            if (GameDebug.Instance.RANK_TEST){
                // GetCurrentRank returns the pinned rank before reading cups, so this call does
                // not loop back.
                return GetCurrentRank().cupCount;
            }
            int cup = MyGame.data.GetCurrency(CurrencyID.CUP);
            return cup;
        }

        public DBRank GetNextRank()
        {
            DBRank currentRank = GetCurrentRank();
            // The next rank is the id one higher. Past the last row, GetRankByID returns null.
            RankID nextRankID = currentRank.id + 1;
            DBRank nextRank = MyGame.ranks.GetRankByID(nextRankID);
            return nextRank;
        }

        public DBRank GetRankByID(RankID id)
        {
            if (map.ContainsKey(id)) {
                return map[id];
            }
            return null;
        }

        /// <summary>
        /// Walks the table in order and keeps the last rank whose threshold the cup count reaches,
        /// stopping at the first threshold above it. With thresholds 0, 100 and 300, 150 cups gives
        /// the 100 rank. Because of the break, rows must be sorted by ascending cupCount. A count
        /// below the first threshold keeps the BRONZEi default.
        /// </summary>
        private DBRank GetRankByCupCount(int cupCount)
        {
            RankID id = RankID.BRONZEi;
            foreach (DBRank data in dbRanks){
                if (cupCount >= data.cupCount){
                    id = data.id;
                } else {
                    break;
                }
            }
            return GetRankByID(id);
        }

        public Sprite GetIcon(RankID id)
        {
            DBRank db = GetRankByID(id);
            Sprite sp = SpriteManager.Instance.GetSprite(db.icon);
            return sp;
        }

        public STR GetName(RankID id)
        {
            DBRank db = MyGame.ranks.GetRankByID(id);
            return db.name;
        }

        public int GetLevel(RankID id)
        {
            DBRank db = GetRankByID(id);
            return db.level;
        }
    }
}
