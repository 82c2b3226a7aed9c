/*
 * Gives read-only access to the car table from the game database: a dictionary by CarID for
 * lookups and an array in table order for access by index. Names and icons are resolved through
 * StrData and SpriteManager. Unlock checks compare the player's current rank with each car's
 * required rank. Attribute values are computed on demand, by placing each stat between its table
 * minimum and maximum according to how far the car's stored level has moved toward LEVEL_MAX.
 */
using UnityEngine;
using System.Collections.Generic;

namespace cargame
{
    public class CarData
    {
        private int carCount;
        private Dictionary<CarID, DBCar> map;
        private List<DBCar> dbCars;
        private CarID[] carIDList;

        public CarData()
        {
            dbCars = MyGame.GameDB.DBCars;
            map = new Dictionary<CarID, DBCar>();

            foreach (DBCar data in dbCars) {
                // Dictionary.Add throws ArgumentException on a repeated id, so each table row
                // needs a distinct CarID.
                map.Add(data.id, data);
            }

            // Follows the table order, so GetCarIDByIndex(i) returns the i-th row's id. The index
            // must run from 0 to count-1.
            carIDList = new CarID[dbCars.Count];
            for (int i = 0; i < carIDList.Length; i++) {
                carIDList[i] = dbCars[i].id;
            }

            carCount = map.Count;
        }

        public int GetCarCount()
        {
            return carCount;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id that has no table row.
        /// </summary>
        public DBCar GetCarByID(CarID id)
        {
            return map[id];
        }

        public CarID GetCarIDByIndex(int index)
        {
            return carIDList[index];
		}
       
        public string GetCarName(CarID id)
        {
            DBCar data = GetCarByID(id);
            if (data != null){
                return StrData.GetStr(data.name);
            }
            return string.Empty;
        }

        public Sprite GetIcon(CarID id)
        {
            DBCar db  = GetCarByID(id);
            Sprite sp = SpriteManager.Instance.GetSprite(db.icon);
            return sp;
        }

        public string GetPrefabName(CarID id)
        {
            DBCar db = GetCarByID(id);
            return db.prefab;
        }

        public bool IsUnlocked(CarID id)
        {
            if (GameDebug.Instance.UNLOCK_CARS){
                return true;
            }

            DBCar db = GetCarByID(id);
            // Compares RankID values as numbers. A car whose useRank equals the current rank
            // counts as unlocked.
            return MyGame.ranks.GetCurrentRank().id >= db.useRank;
        }

        public CurrencyID GetPriceType(CarID carID)
        {
            return CurrencyID.COIN;
        }

        public int GetCarPrice(CarID carID)
        {
            return 1;
        }

        /// <summary>
        /// Matches the five attributes handled by GetAttributeValue.
        /// </summary>
        public int GetAttributeCount()
        {
            return 5;
        }

        /// <summary>
        /// Scans the attribute table linearly. Returns the localized name of the first matching
        /// row, or an empty string when no row matches.
        /// </summary>
        public string GetAttributeName(CarAttributeID id)
        {
            List<DBCarAttribute> DBCarAttributes = MyGame.GameDB.DBCarAttributes;

            foreach (DBCarAttribute data in DBCarAttributes){
                if (id == data.id) {
                    return StrData.GetStr(data.name);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a min-to-max interval for all five attributes, although only the requested one is
        /// used. It then places the value at the car's level fraction along that interval. Any
        /// attribute id other than the five gives 0.
        /// </summary>
        public float GetAttributeValue(CarID carID, CarAttributeID attributeID)
        {
            DBCar db = GetCarByID(carID);
            Data carData = new Data();
            carData.power = GetInterval(db.powerMin, db.powerMax);
            carData.weight = GetInterval(db.weightMin, db.weightMax);
            carData.speed = GetInterval(db.speedMin, db.speedMax);
            carData.nitro = GetInterval(db.nitroMin, db.nitroMax);
            carData.handling = GetInterval(db.handlingMin, db.handlingMax);

            float levelPercentage = GetLevelPercentage(carID);

            switch (attributeID) {
            case CarAttributeID.POWER:
                return GetInterpolatedValue(carData.power, levelPercentage);
            case CarAttributeID.WEIGHT:
                return GetInterpolatedValue(carData.weight, levelPercentage);
            case CarAttributeID.SPEED:
                return GetInterpolatedValue(carData.speed, levelPercentage);
            case CarAttributeID.NITRO:
                return GetInterpolatedValue(carData.nitro, levelPercentage);
            case CarAttributeID.HANDLING:
                return GetInterpolatedValue(carData.handling, levelPercentage);
            default:
                return 0;
            }
        }

        /// <summary>
        /// The float cast avoids integer division, which would give 0 for any level below the
        /// maximum. Passing the fraction through a 0-to-100 int interval and dividing by 100 keeps
        /// it to whole percents: level 3 of LEVEL_MAX 10 gives 0.3, then 30, then 0.3 again.
        /// </summary>
        public float GetLevelPercentage(CarID id)
        {
            int currentLevel = MyGame.data.GetCarLevel(id);
            int maxLevel = MyGame.consts.GetData().LEVEL_MAX;
            int value = GetInterpolatedValue(new IntInterval(0, 100), (float)currentLevel / maxLevel);
            float percentage = value / 100f;
            return percentage;
        }

        public class Data
        {
            public IntInterval power;
            public IntInterval weight;
            public IntInterval speed;
            public IntInterval nitro;
            public IntInterval handling;

            public Data()
            {

            }
        }

        private int GetInterpolatedValue(IntInterval interval, float percentage)
        {
            return interval.GetInterpolatedValue(percentage, ValueInterpolation.Linear);
        }

        public IntInterval GetInterval(int min, int max)
        {
            IntInterval interval = new IntInterval();
            interval.min = min;
            interval.max = max;
            return interval;
        }

        /// <summary>
        /// Falls back to 1 when the attribute has no table row.
        /// </summary>
        public float GetAttributeMax(CarAttributeID id)
        {
            List<DBCarAttribute> DBCarAttributes = MyGame.GameDB.DBCarAttributes;

            foreach (DBCarAttribute data in DBCarAttributes){
                if (id == data.id) {
                    return data.max;
                }
            }

            return 1;
        }
    }
}
