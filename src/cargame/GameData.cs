/*
 * Acts as the single entry point to the saved player state. It owns five StoreData records
 * (currency, time, chest, car and rank) and routes each gameplay read and write to the right one.
 * Construction sets defaults, loads saved data, applies the daily reset if the day changed and
 * records the current day, in that order. Granting rewards, queueing chests and paying rank
 * rewards combine several records with the database tables. AddCurrency and ConsumeCurrency raise
 * onCurrencyChanged so listeners can refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace cargame
{
    public class GameData
    {
        public const int SETTINGS_VERSION = 1;

        public System.Action onCurrencyChanged;
        public System.Action onStarChanged;
        public System.Action onVipDataChanged;
        public System.Action onPriceUpdated;
        public System.Action onPropCountChanged;
        public System.Action onCardCountChanged;

        private StoreCurrencyData storeCurrencyData;
        private StoreTimeData storeTimeData;
        private StoreChestData storeChestData;
        private StoreCarData storeCarData;
        private StoreRankData storeRankData;

        /// <summary>
        /// Keeps the records in creation order; Init, Load, ResetNewDay and AutoSave all visit them
        /// in this order.
        /// </summary>
        private List<StoreData> storeDataList = new List<StoreData>();

        public GameData()
        {
            storeDataList.Add(storeCurrencyData = new StoreCurrencyData("CurrencyData"));
            storeDataList.Add(storeTimeData     = new StoreTimeData("TimeData"));
            storeDataList.Add(storeChestData    = new StoreChestData("ChestData"));
            storeDataList.Add(storeCarData      = new StoreCarData("CarData"));
            storeDataList.Add(storeRankData     = new StoreRankData("RankData"));
            
            //load data
            foreach (StoreData data in storeDataList) {
                // Sets each record's defaults first, so anything Load does not overwrite keeps
                // them. StoreChestData also needs its slot array allocated here before it can
                // load.
                data.Init();
            }

            // With the CLEAR_STORAGE debug switch, stored data is not read and play starts from
            // the Init defaults.
            if (!GameDebug.Instance.CLEAR_STORAGE) {
                foreach (StoreData data in storeDataList) {
                    data.Load();
                }
            }

            //handle new day
            if (IsNewDay()) {
                foreach (StoreData data in storeDataList) {
                    data.ResetNewDay();
                }
            }

            UpdateLastDay();
        }

        /// <summary>
        /// The null check makes a notification with no listeners do nothing.
        /// </summary>
        public void NotifyCurrencyChanged()
        {
            if (onCurrencyChanged != null) {
                onCurrencyChanged.Invoke();
            }
        }

        public void NotifyStarChanged()
        {
            if (onStarChanged != null) {
                onStarChanged.Invoke();
            }
        }

        public void notifyVipDataChanged()
        {
            if (onVipDataChanged != null) {
                onVipDataChanged.Invoke();
            }
        }

        public void notifyPriceUpdated()
        {
            if (onPriceUpdated != null) {
                onPriceUpdated.Invoke();
            }
        }

        public void NotifyPropCountChanged()
        {
            if (onPropCountChanged != null) {
                onPropCountChanged.Invoke();
            }
        }

        public void NotifyCardCountChanged()
        {
            if (onCardCountChanged != null) {
                onCardCountChanged.Invoke();
            }
        }

        /**auto save*/
        public void AutoSave()
        {
            foreach (StoreData data in storeDataList) {
                data.AutoSave();
            }
        }

        /* about cars*/
        public int GetCarLevel(CarID id)
        {
            return storeCarData.GetLevel(id);
        }

        public void AddCarLevel(CarID id)
        {
            storeCarData.AddLevel(id);
        }

        public bool IsCarOwned(CarID id)
        {
            return storeCarData.isOwned(id);
        }

        public bool IsCarUsed(CarID id)
        {
            return storeCarData.GetUsedCarID() == id;
        }

        public void SetUsedCarID(CarID id)
        {
            storeCarData.SetUsedCarID(id);
        }

        public CarID GetUsedCarID()
        {
            return storeCarData.GetUsedCarID();
        }

        /// <summary>
        /// Marks the car owned without changing the car in use, unlike BuyCar.
        /// </summary>
        private void AddCarToList(CarID id)
        {
            storeCarData.AddCar(id);
        }

        public void AddCarFragment(CarID id, int count)
        {
            storeCarData.AddFragment(id, count);
        }

        public void MinusCarFragment(CarID id, int count)
        {
            storeCarData.MinusFragment(id, count);
        }

        /// <summary>
        /// Grants the car if needed and then always makes it the car in use. No currency is charged
        /// here.
        /// </summary>
        public void BuyCar(CarID id)
        {
            if (!IsCarOwned(id)) {
                AddCarToList(id);
            }
            SetUsedCarID(id);
        }

        public int GetCarFragmentCount(CarID id)
        {
            return storeCarData.GetFragmentCount(id);
        }

        /// <summary>
        /// Unlike AddCurrency and ConsumeCurrency, this does not raise onCurrencyChanged.
        /// </summary>
        public void SetCurrency(CurrencyID currency, int value)
        {
            storeCurrencyData.SetCurrencyValue(currency, value);
        }

        public int GetCurrency(CurrencyID currency)
        {
            return storeCurrencyData.GetCurrencyValue(currency);
        }

        public void AddCurrency(CurrencyID currency, int count)
        {
            storeCurrencyData.AddCurrency(currency, count);
            NotifyCurrencyChanged();
        }

        public void ConsumeCurrency(CurrencyID currency, int count)
        {
            storeCurrencyData.ConsumeCurrency(currency, count);
            NotifyCurrencyChanged();
        }

        /**about time and chest*/
        public bool IsNewDay()
        {
            return storeTimeData.IsNewDay();
        }

        public void UpdateLastDay()
        {
            storeTimeData.UpdateLastDay();
        }

        public string GetPowerUpdateTime(TimerManager.DataType type)
        {
            return storeTimeData.GetPowerUpdateTime(type);            
        }

        public void SetPowerUpdateTime(TimerManager.DataType type, string time)
        {
            storeTimeData.SetPowerUpdateTime(type, time);
        }

        public int GetRacerChestCount()
        {            
            return storeChestData.GetRacerCount();
        }

        public bool CanOpenRacer()
        {
            return storeChestData.CanOpenRacer();
        }

        public bool IsGotRacer()
        {
            return storeChestData.IsGotRacer();
        }

        public void OpenRacerChest()
        {
            storeChestData.OpenRacer();
        }

        public void AddRacerChest()
        {
            storeChestData.AddDailyCount();
        }

        public void OpenFreeChest()
        {
            storeChestData.OpenFree();
        }

        public ChestID[] GetGeneralChestQueue()
        {
            return storeChestData.GetGeneralQueue();
        }

        /// <summary>
        /// Returns ChestID.NONE and changes nothing when every slot is filled. Otherwise it draws
        /// the next id from the rotation, stores it in the first free slot and returns it.
        /// </summary>
        public ChestID AddGeneralChest()
        {
            ChestID ret = ChestID.NONE;
            if (!storeChestData.IsGeneralFull()){
                ret = storeChestData.GetRandomID();
                storeChestData.AddGeneral(ret);

                UmengManager.GetChest(ret);
            }
            return ret;
        }

        public bool HasGeneralChestOpening()
        {
            return storeChestData.HasGeneralChestOpening();
        }

        public void SetGeneralChestOpening(int index)
        {
            storeChestData.SetGeneralOpening(index);
        }

        /// <summary>
        /// Frees the slot after opening and clears the opening marker in one call.
        /// </summary>
        public void ResetGeneralChest(int index)
        {
            storeChestData.ResetGeneralOpen(index);
        }

        public int GetGeneralChestOpeningIndex()
        {
            return storeChestData.GetGeneralOpeningIndex();
        }

        public DateTime GetChestCountdown(ChestID id)
        {
            return storeChestData.GetCountdown(id);
        }        

        /// <summary>
        /// Shortens the remaining time by moving the stored start time earlier.
        /// </summary>
        public void MinusChestTime(ChestID id, int minutes)
        {
            storeChestData.MinusCountdown(id, minutes);
        }

        /// <summary>
        /// Routes one reward to its record. Cars become owned, fragments and currency are added by
        /// count, and currency also notifies listeners. Count is ignored for a Car item, and other
        /// item types are ignored entirely.
        /// </summary>
        public void AddCommonItem(CommonItemData item)
        {            
            switch (item.itemType) {                
                case ItemType.Car:
                    AddCarToList(item.carID);
                    break;
                case ItemType.CarFragment :
                    AddCarFragment(item.carID, item.count);
                    break;
                case ItemType.Currency:
                    AddCurrency(item.currencyID, item.count);
                    break;
            }
        }

        /// <summary>
        /// Treats rank as a zero-based index into the reward table. Out-of-range indexes and
        /// missing rows give null.
        /// </summary>
        public DBGameReward GetGameReward(int rank)
        {
            List<DBGameReward>rewards = MyGame.GameDB.DBGameRewards;
            if (rewards != null && rank >= 0 && rank < rewards.Count && rewards[rank] != null) {                
                return rewards[rank];
            }
            return null;
        }

        public bool IsGotRank(RankID id)
        {
            return storeRankData.IsGot(id);
        }

        /// <summary>
        /// Marks the rank reward as taken, then grants that rank's gemCount in gems. IsGotRank is
        /// not consulted here.
        /// </summary>
        public void GetRankReward(RankID id)
        {
            storeRankData.Got(id);
            DBRank db = MyGame.ranks.GetRankByID(id);
            MyGame.data.AddCurrency(CurrencyID.GEM, db.gemCount);
        }        

        /// <summary>
        /// Searches linearly and returns the first guide with the id, or null.
        /// </summary>
        public DBLoadingGuide GetLoadingGuide(LoadingGuideID id)
        {
            List<DBLoadingGuide> guides = MyGame.GameDB.DBLoadingGuides;
            foreach (DBLoadingGuide guide in guides){
                if(guide.id == id) {
                    return guide;
                }
            }
            return null;
        }
    }
}
