/*
 * Combines the chest and chest reward tables with the stored chest state to answer timing and
 * reward questions. Timers come from GameData as start times. Adding the chest's time in minutes
 * gives the moment it can be opened, and from that come the remaining time, a display string and
 * the gem price of opening early. GetRewards rolls each reward group of a chest once and varies
 * currency amounts at random. The result is a list of new CommonItemData objects that
 * GameData.AddCommonItem can grant.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using cargame;

namespace cargame
{
    public class ChestData
    {
        private List<DBChestReward> dbChestRewards;
        private Dictionary<ChestID, DBChest> map;

        public ChestData()
        {
            dbChestRewards = MyGame.GameDB.DBChestRewards;
            foreach (DBChestReward data in dbChestRewards){
                // Builds each reward row once here, before GetRewards reads its fields.
                data.Build();
            }

            map = new Dictionary<ChestID, DBChest>();            
            foreach (DBChest data in MyGame.GameDB.DBChests) {
                map.Add(data.id, data);
            }
        }

        public DBChest GetChestByID(ChestID id)
        {
            return map[id];
        }

        public string GetName(ChestID id)
        {
            return StrData.GetStr(GetChestByID(id).name);
        }

        public UnityEngine.Sprite GetIcon(ChestID id)
        {            
            DBChest db = GetChestByID(id);
            Sprite sp  = SpriteManager.Instance.GetSprite(db.icon);
            return sp;
        }

        public bool IsNone(ChestID id)
        {
            return id == ChestID.NONE;
        }

        /// <summary>
        /// Compares a slot index with the stored opening index. That index is -1 when nothing is
        /// opening, so then no valid slot matches.
        /// </summary>
        public bool IsOpening(int index)
        {
            return index == MyGame.data.GetGeneralChestOpeningIndex();
        }

        /// <summary>
        /// A chest is ready once the minutes elapsed since its stored start reach the chest's time.
        /// The CHEST_INFINITE debug switch makes every chest ready.
        /// </summary>
        public bool IsTimeout(ChestID id)
        {
            DateTime countdown = MyGame.data.GetChestCountdown(id);
            TimeSpan span = TimerManager.Instance.GetSpan(System.DateTime.Now, countdown);
            double totalMinutes = span.TotalMinutes;

            if (totalMinutes >= GetChestByID(id).time) {
                return true;
            }else if (GameDebug.Instance.CHEST_INFINITE) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows the two largest units. 1h 5m 30s prints hours and minutes, 4m 10s prints minutes
        /// and seconds, and anything under a minute prints seconds only. A span that has passed its
        /// end has no positive hour or minute part, so it lands in the seconds branch.
        /// </summary>
        public string GetRemainingTime(ChestID id)
        {
            TimeSpan span = GetTimeSpan(id);
            int hours = span.Hours;
            int minutes = span.Minutes;
            int seconds = span.Seconds;
            string str = string.Empty;

            if (hours > 0){
                str += hours + StrData.GetStr(STR.TIME_HOUR);
                str += minutes + StrData.GetStr(STR.TIME_MINUTE);
            }else if (minutes > 0) {
                str += minutes + StrData.GetStr(STR.TIME_MINUTE);
                str += seconds + StrData.GetStr(STR.TIME_SECOND);
            }else {
                str += seconds + StrData.GetStr(STR.TIME_SECOND);
            }

            return str;
        }

        /// <summary>
        /// The cast truncates toward zero, so 4.9 minutes left counts as 4. An expired timer gives
        /// zero or a negative number.
        /// </summary>
        public int GetRemainingMinutes(ChestID id)
        {
            TimeSpan span = GetTimeSpan(id);
            return (int)span.TotalMinutes;
        }

        /// <summary>
        /// Charges one gem per full five minutes, truncated: 23 minutes costs 4 gems, and anything
        /// under 5 minutes costs nothing.
        /// </summary>
        public int GetNeedGemForQuickOpen(ChestID id)
        {
            int minutes = MyGame.chests.GetRemainingMinutes(id);
            int gemCount = minutes / 5;
            return gemCount;
        }

        /// <summary>
        /// Computes the end time minus now. A start of 10:00 with a 60-minute chest, checked at
        /// 10:20, leaves 40 minutes.
        /// </summary>
        private TimeSpan GetTimeSpan(ChestID id)
        {
            DateTime countdown = MyGame.data.GetChestCountdown(id);
            DateTime cdTime = countdown.AddMinutes(GetChestByID(id).time);
            TimeSpan rTime = cdTime.Subtract(DateTime.Now);
            return rTime;
        }

        public List<CommonItemData> GetRewards(ChestID id)
        {
            // Groups this chest's rows by group number, so each group yields at most one reward.
            Dictionary<int, List<DBChestReward>> groups = new Dictionary<int, List<DBChestReward>>();
            foreach (DBChestReward reward in dbChestRewards){
                if (reward.id == id){
                    int group = reward.group;
                    if (!groups.ContainsKey(group)){
                        groups[group] = new List<DBChestReward>();
                    }
                    groups[group].Add(reward);
                }
            }

            List<CommonItemData> list = new List<CommonItemData>();

            foreach (int group in groups.Keys){
                List<DBChestReward> dbGroup = groups[group];
                // The first row's rate decides for the whole group; rates on later rows are not
                // read.
                DBChestReward firstRewards = dbGroup[0];

                // The rate is checked against Random.Range(0, 100), which is 0..99, so a group passes
                // rate times in a hundred: 100 always and 0 never.
                if (firstRewards.rate == 100 || firstRewards.rate > UnityEngine.Random.Range(0, 100)){
                    // The int overload excludes its upper bound, so the index stays within 0 to
                    // Count-1.
                    int rewardIndex = UnityEngine.Random.Range(0, dbGroup.Count);
                    // Picks a uniformly random entry within the group, as a copy, so that the roll
                    // below leaves the table's counts as they are.
                    DBChestReward reward = dbGroup[rewardIndex];
                    list.Add(new CommonItemData(reward.type, reward.itemID, reward.quality, reward.count));
                }
            }

            // Varies currency amounts at random. A coin reward of 1000 can become anything from
            // 744 to 1256, gems move by up to 2 and power by up to 5.
            int randomValue = 0;
            foreach (CommonItemData data in list){
                if (data.itemType == ItemType.Currency){
                    switch (data.currencyID){
                        case CurrencyID.COIN  :
                            randomValue = 256;
                            break;
                        case CurrencyID.GEM   :
                            randomValue = 2;
                            break;
                        case CurrencyID.POWER :
                            randomValue = 5;
                            break;
                    }
                    // The upper bound is exclusive, hence the +1.
                    data.count += UnityEngine.Random.Range(-randomValue, randomValue + 1);
                }
            }

            return list;
        }
    }
}

/// <summary>
/// Describes one grantable item: its type, quality and count, plus either a car id or a currency id
/// depending on the type.
/// </summary>
public class CommonItemData
{
    public ItemType itemType;
    public ItemQualityID itemQuality;
    public int count;
    public CarID carID;
    public CurrencyID currencyID;
    /// <summary>
    /// Resolves itemID as an enum name. Enum.Parse throws ArgumentException when the text matches
    /// no CarID or CurrencyID. Other item types keep both ids at their defaults.
    /// </summary>
    public CommonItemData(ItemType itemType, string itemID, ItemQualityID quality, int count)
    {
        this.itemType = itemType;
        this.itemQuality = quality;
        this.count = count;

        switch (itemType) {
            case ItemType.Car :
            case ItemType.CarFragment :
                this.carID = (CarID)Enum.Parse(typeof(CarID), itemID);
                break;
            case ItemType.Currency :
                this.currencyID = (CurrencyID)Enum.Parse(typeof(CurrencyID), itemID);
                break;
        }
    }

    public CommonItemData(CarID carID, int count)
    {
        this.itemType = ItemType.Car;
        this.carID = carID;
        this.count = count;
    }

    public CommonItemData(CurrencyID currencyID, int count)
    {
        this.itemType = ItemType.Currency;
        this.currencyID = currencyID;
        this.count = count;
    }

    /// <summary>
    /// Cars and car fragments share the car's icon. Other item types return null.
    /// </summary>
    public UnityEngine.Sprite GetIcon()
    {
        Sprite sp = null;
        switch (itemType) {
            case ItemType.Car :
            case ItemType.CarFragment :
                sp = MyGame.cars.GetIcon(carID);
            break;
            case ItemType.Currency :
                sp = MyGame.currencys.GetIcon(currencyID);
            break;
        }
        return sp;
    }

    /// <summary>
    /// Fragments are drawn at half size; every other type at full size.
    /// </summary>
    public float GetSizeScale()
    {
        switch (itemType) {
            case ItemType.CarFragment :
                return 0.5f;
        }
        return 1f;
    }
}
