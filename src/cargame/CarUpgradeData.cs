/*
 * Decides whether a car can be upgraded. It looks up the upgrade table row for the car's next
 * level and compares that row's currency and fragment costs with the player's stored amounts. Rows
 * are keyed by level, so each level may appear only once. Nothing here spends the costs or changes
 * the level.
 */
using UnityEngine;
using System.Collections.Generic;

namespace cargame
{
    public class CarUpgradeData
    {
        private Dictionary<int, DBCarUpgrade> map;
        private List<DBCarUpgrade> dbCarUpgrades;

        public CarUpgradeData()
        {
            dbCarUpgrades = MyGame.GameDB.DBCarUpgrades;

            map = new Dictionary<int, DBCarUpgrade>();
            foreach (DBCarUpgrade data in dbCarUpgrades) {
                map.Add(data.level, data);
            }
        }

        /// <summary>
        /// Returns the row for currentLevel + 1, so a car at level 2 gets the level-3 row. Returns
        /// null when the table has no such row, and CanUpgrade treats that as not upgradable.
        /// </summary>
        public DBCarUpgrade GetData(CarID id)
        {
            int currentLevel = MyGame.data.GetCarLevel(id);                                
            int upgradeLevel = currentLevel + 1;

            if (map.ContainsKey(upgradeLevel)){                
                return map[upgradeLevel];
            }

            return null;
        }

        /// <summary>
        /// The UPGRADE_INFINITE debug switch skips every check. Otherwise both the currency and the
        /// fragment costs must be covered.
        /// </summary>
        public bool CanUpgrade(CarID id)
        {
            if (GameDebug.Instance.UPGRADE_INFINITE) return true;

            DBCarUpgrade dbUpgrade = GetData(id);
            if (dbUpgrade != null)     {
                int currencyValue = MyGame.data.GetCurrency(dbUpgrade.currencyID);
                int costs = dbUpgrade.currencyCount;
                bool currencyFit = currencyValue >= costs;

                int fragmentCount = MyGame.data.GetCarFragmentCount(id);
                int fragmentCost = dbUpgrade.fragment;
                bool fragmentFit = fragmentCount >= fragmentCost;

                return currencyFit && fragmentFit;
            }
            return false;
        }

        /// <summary>
        /// Counts a car as maxed one level below OPEN_LEVEL. With OPEN_LEVEL 10, level 9 already
        /// returns true.
        /// </summary>
        public bool IsLevelMax(CarID id)
        {
            int current = MyGame.data.GetCarLevel(id);
            int max = MyGame.consts.GetData().OPEN_LEVEL;
            return current >= max-1;
        }
    }
}
