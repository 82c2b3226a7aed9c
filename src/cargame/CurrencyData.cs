/*
 * Indexes the currency table by CurrencyID and resolves each currency's icon, text-sprite name and
 * localized name from its row. The map is built once in the constructor. A repeated id throws
 * there, and an unknown id throws KeyNotFoundException on lookup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace cargame
{
    public class CurrencyData
    {        
        private List<DBCurrency> dbCurrencys;
        private Dictionary<CurrencyID, DBCurrency> currencyMap;
        private int currencyCount;

        public CurrencyData()
        {
            dbCurrencys   = MyGame.GameDB.DBCurrencys;
            // Counts the table rows, not the map entries.
            currencyCount = dbCurrencys.Count;            
            currencyMap   = new Dictionary<CurrencyID, DBCurrency>();

            foreach (DBCurrency data in dbCurrencys) {
                currencyMap.Add(data.id, data);
            }
        }

        public int GetCurrencyCount()
        {
            return currencyCount;
        }

        public DBCurrency GetCurrencyByID(CurrencyID currencyID)
        {
            return currencyMap[currencyID];
        }

        public UnityEngine.Sprite GetIcon(CurrencyID currencyID)
        {
            DBCurrency db = GetCurrencyByID(currencyID);
            Sprite sp = SpriteManager.Instance.GetSprite(db.icon);
            return sp;
        }

        /// <summary>
        /// Returns the row's textsprite string as stored, with no further lookup.
        /// </summary>
        public string GetCurrencyTextSprite(CurrencyID currencyID)
        {
            DBCurrency db = GetCurrencyByID(currencyID);
            return db.textsprite;
        }

        public string GetCurrencyName(CurrencyID currencyID)
        {
            DBCurrency db = GetCurrencyByID(currencyID);
            return StrData.GetStr(db.name);
        }
    }
}
