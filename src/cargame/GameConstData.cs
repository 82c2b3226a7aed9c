/*
 * Exposes the game constants table, whose first row holds values such as LEVEL_MAX and OPEN_LEVEL.
 * GetData returns null when the table is missing or empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace cargame
{
    public class GameConstData
    {
        private const int REAL_DATA = 0;
        private const int TEST_DATA = 1;

        private List<DBGameConst> dbGameConsts;
        
        public GameConstData()
        {
            dbGameConsts = MyGame.GameDB.DBGameConsts;
        }

        public DBGameConst GetData()
        {
            if(dbGameConsts != null &&  dbGameConsts.Count > 0) {
                return dbGameConsts[0];
            }
            return null;
        }
    }
}
