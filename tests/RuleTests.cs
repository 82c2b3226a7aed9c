/*
 * Checks the game's rules on MyGame's services and data stores directly, mostly without going
 * through the screen: chest rolls, timing and gem prices, the general chest queue, car upgrades
 * and attributes, ranks, the save format, number and time formatting, and race behaviour. Most
 * tests call Game.Start, change state through MyGame.data, and read the result from the service
 * under test. Fixed UnityEngine.Random seeds keep rolls and races repeatable. A few tests build a
 * data store or popup objects by hand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using cargame;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

/// <summary>
/// The chests' rules: reward groups and rates, timing and the gem price, the general queue.
/// </summary>
public class ChestRuleTests
{
    [Fact]
    public void EveryRollGivesEachSureGroupOnceAndLeavesTheTableAsItWas()
    {
        Game.Start();
        // For each of three chest kinds, fifty rolls must each give exactly one coin entry, within
        // 256 of the table's COIN count, and at least one car fragment.
        UnityEngine.Random.InitState(1);
        foreach (ChestID id in new[] { ChestID.FREE, ChestID.SILVER, ChestID.SUPREME }) {
            List<DBChestReward> table = MyGame.GameDB.DBChestRewards.Where(r => r.id == id).ToList();
            for (int roll = 0; roll < 50; roll++) {
                List<CommonItemData> items = MyGame.chests.GetRewards(id);
                CommonItemData coins = Assert.Single(items, item => item.itemType == ItemType.Currency && item.currencyID == CurrencyID.COIN);
                int tableCoins = table.First(r => r.itemID == "COIN").count;
                Assert.InRange(coins.count, tableCoins - 256, tableCoins + 256);
                Assert.Contains(items, item => item.itemType == ItemType.CarFragment);
            }
            // After all the rolls, each row's commonItem.count still equals its count, so rolling
            // must not change the shared table.
            Assert.All(table, r => Assert.Equal(r.count, r.commonItem.count));
        }
    }

    [Fact]
    public void AGroupDropsRateTimesInAHundred()
    {
        Game.Start();
        UnityEngine.Random.InitState(2);
        // Setting the rate of every group-3 row of the free chest to zero must stop gems from
        // dropping in all 500 rolls. The change edits the shared table in place.
        foreach (DBChestReward reward in MyGame.GameDB.DBChestRewards.Where(r => r.id == ChestID.FREE && r.group == 3)) {
            reward.rate = 0;
        }
        for (int roll = 0; roll < 500; roll++) {
            Assert.DoesNotContain(MyGame.chests.GetRewards(ChestID.FREE), item => item.currencyID == CurrencyID.GEM && item.itemType == ItemType.Currency);
        }
    }

    [Fact]
    public void AChestIsReadyOnceItsMinutesPassAndGemsPayForEachFiveMinutesLeft()
    {
        Game.Start();
        // Slot 0 is marked as opening, and the GOLD chest's time then starts at 360 minutes. The
        // expected prices fit whole five-minute blocks left: 359m59s holds 71, 22m59s holds 4, and
        // 2m59s holds 0.
        MyGame.data.SetGeneralChestOpening(0);
        Assert.False(MyGame.chests.IsTimeout(ChestID.GOLD));
        Assert.Equal(71, MyGame.chests.GetNeedGemForQuickOpen(ChestID.GOLD));

        // Taking off 360 - 23 minutes leaves 23, read as 22m59s once seconds pass.
        MyGame.data.MinusChestTime(ChestID.GOLD, 360 - 23);
        Assert.Equal("22m59s", MyGame.chests.GetRemainingTime(ChestID.GOLD));
        Assert.Equal(4, MyGame.chests.GetNeedGemForQuickOpen(ChestID.GOLD));
        MyGame.data.MinusChestTime(ChestID.GOLD, 20);
        // At a price of zero the chest has still not timed out. Only the last three minutes make
        // IsTimeout true.
        Assert.Equal(0, MyGame.chests.GetNeedGemForQuickOpen(ChestID.GOLD));
        Assert.False(MyGame.chests.IsTimeout(ChestID.GOLD));
        MyGame.data.MinusChestTime(ChestID.GOLD, 3);
        Assert.True(MyGame.chests.IsTimeout(ChestID.GOLD));
    }

    [Fact]
    public void AVideoThatCoversTheTimeLeftOpensTheChestWithoutGems()
    {
        Game.Start();
        UnityEngine.Random.InitState(3);
        MyGame.data.AddGeneralChest();
        Player.Wait(1);
        Player.Click("Panel_Main/Left/Items/0/Item_GeneralChest/Button_Active");
        // Taking 130 minutes off the 180-minute silver chest leaves under an hour. With gems at
        // zero, the one-hour video still opens the chest at once and closes the quick-open popup.
        MyGame.data.MinusChestTime(ChestID.SILVER, 130);
        MyGame.data.ConsumeCurrency(CurrencyID.GEM, 50);

        Player.Click("Panel_Main/Left/Items/0/Item_GeneralChest/Button_Quick");
        Player.Click("Popup_QuickOpenChest/Button_Video");
        Assert.True(Game.Shown("Popup_ChestShow"));
        Assert.False(Game.Shown("Popup_QuickOpenChest"));
        Assert.Equal(0, Game.Currency(CurrencyID.GEM));
        Game.OpenChestShow();
        Assert.False(Game.Shown("Panel_Main/Left/Items/0/Item_GeneralChest/Image_Icon"));
    }

    [Fact]
    public void TheGemPopupShowsThePriceAndHandsTheChestBackOnAccept()
    {
        Game.Start();
        MyGame.data.AddGeneralChest();
        MyGame.data.SetGeneralChestOpening(0);
        // Builds the popup by hand: a root holding "Popup_GemOpenChest" with two texts and three
        // buttons, each button with a Text child, named as the test reads and clicks them.
        GameObject root = new GameObject("Root");
        GameObject popup = new GameObject("Popup_GemOpenChest");
        popup.transform.SetParent(root.transform);
        new GameObject("Text_Count").AddComponent<UnityEngine.UI.Text>().transform.SetParent(popup.transform);
        new GameObject("Text_Open").AddComponent<UnityEngine.UI.Text>().transform.SetParent(popup.transform);
        foreach (string name in new[] { "Button_Back", "Button_Accept", "Button_Cancel" }) {
            GameObject button = new GameObject(name);
            button.AddComponent<UnityEngine.UI.Button>();
            button.transform.SetParent(popup.transform);
            new GameObject("Text").AddComponent<UnityEngine.UI.Text>().transform.SetParent(button.transform);
        }
        List<string> opened = new List<string>();
        // The callback records the slot index and chest id. Accepting must call it once with slot
        // 0 and SILVER and then hide the popup.
        PopupGemOpenChest.Data data = new PopupGemOpenChest.Data(0, ChestID.SILVER, (index, id) => opened.Add(index + " " + id));

        UIUtils.addComponent<PopupGemOpenChest>(root, "Popup_GemOpenChest", data);
        // The 35 gems match the quick-open price of a fresh silver chest.
        Assert.Equal("Open it now for 35 gems?", Game.Text("Popup_GemOpenChest/Text_Count"));
        Assert.Equal("Open the chest now", Game.Text("Popup_GemOpenChest/Text_Open"));
        Player.Click("Popup_GemOpenChest/Button_Accept");
        Assert.Equal(new[] { "0 SILVER" }, opened);
        Assert.False(popup.activeSelf);
    }

    [Fact]
    public void NewChestsFillTheFirstFreeSlotSilverTwiceThenGoldOrBetter()
    {
        Game.Start();
        // The first two adds give SILVER. The third lies between GOLD and SUPREME, which relies on
        // the order of those ChestID values.
        Assert.Equal(ChestID.SILVER, MyGame.data.AddGeneralChest());
        Assert.Equal(ChestID.SILVER, MyGame.data.AddGeneralChest());
        Assert.InRange(MyGame.data.AddGeneralChest(), ChestID.GOLD, ChestID.SUPREME);
        // After slot 1 is emptied, the next silver chest fills slot 1 rather than slot 3: a new
        // chest takes the first free slot.
        MyGame.data.ResetGeneralChest(1);
        Assert.Equal(ChestID.SILVER, MyGame.data.AddGeneralChest());
        Assert.Equal(ChestID.SILVER, MyGame.data.GetGeneralChestQueue()[1]);
        Assert.Equal(ChestID.NONE, MyGame.data.GetGeneralChestQueue()[3]);
        MyGame.data.AddGeneralChest();
        // The clone keeps a separate snapshot for the comparison below, even if the queue array is
        // reused.
        ChestID[] full = (ChestID[])MyGame.data.GetGeneralChestQueue().Clone();
        Assert.Equal(ChestID.NONE, MyGame.data.AddGeneralChest());
        Assert.Equal(full, MyGame.data.GetGeneralChestQueue());
        Assert.DoesNotContain(ChestID.NONE, full);
    }
}

/// <summary>
/// The cars' and ranks' rules: upgrade costs and the max level, attributes, unlocks, rank by cups.
/// </summary>
public class CarAndRankRuleTests
{
    [Fact]
    public void AnUpgradeNeedsBothItsCoinsAndFragmentsAndStopsAtTheOpenLevel()
    {
        Game.Start();
        // An upgrade needs two fragments and 100 coins. After 1000 - 901 = 99 coins it fails even
        // with the fragments.
        Assert.False(MyGame.upgrades.CanUpgrade(CarID.XIEYANG));
        MyGame.data.AddCarFragment(CarID.XIEYANG, 2);
        Assert.True(MyGame.upgrades.CanUpgrade(CarID.XIEYANG));
        MyGame.data.ConsumeCurrency(CurrencyID.COIN, 901);
        Assert.False(MyGame.upgrades.CanUpgrade(CarID.XIEYANG));

        // Eight levels leave the car short of max, and GetData gives the next level, 9. The ninth
        // level reaches max, GetData returns null, and no amount of coins or fragments allows
        // another upgrade.
        for (int i = 0; i < 8; i++) {
            MyGame.data.AddCarLevel(CarID.XIEYANG);
        }
        Assert.False(MyGame.upgrades.IsLevelMax(CarID.XIEYANG));
        Assert.Equal(9, MyGame.upgrades.GetData(CarID.XIEYANG).level);
        MyGame.data.AddCarLevel(CarID.XIEYANG);
        Assert.True(MyGame.upgrades.IsLevelMax(CarID.XIEYANG));
        Assert.Null(MyGame.upgrades.GetData(CarID.XIEYANG));
        MyGame.data.AddCurrency(CurrencyID.COIN, 100000);
        MyGame.data.AddCarFragment(CarID.XIEYANG, 1000);
        Assert.False(MyGame.upgrades.CanUpgrade(CarID.XIEYANG));
    }

    [Fact]
    public void AttributesGoFromMinToMaxWithTheLevel()
    {
        Game.Start();
        // Five levels give 0.5. Speed moving from 120 to 135 fits a straight line halfway from 120
        // to 150. The highest speed over all cars is 250.
        Assert.Equal(120, MyGame.cars.GetAttributeValue(CarID.XIEYANG, CarAttributeID.SPEED));
        for (int i = 0; i < 5; i++) {
            MyGame.data.AddCarLevel(CarID.XIEYANG);
        }
        Assert.Equal(0.5f, MyGame.cars.GetLevelPercentage(CarID.XIEYANG));
        Assert.Equal(135, MyGame.cars.GetAttributeValue(CarID.XIEYANG, CarAttributeID.SPEED));
        Assert.Equal(130, MyGame.cars.GetAttributeValue(CarID.XIEYANG, CarAttributeID.POWER));
        Assert.Equal(250, MyGame.cars.GetAttributeMax(CarAttributeID.SPEED));
    }

    [Fact]
    public void TheRankFollowsTheCupsAndUnlocksCars()
    {
        Game.Start();
        // Nineteen cups stay at RANK_0, and twenty reach Bronze I, which unlocks CAR02 but not
        // CAR03. Another 4000 cups reach LEGENDARYv, which has no next rank, and unlock CAR15.
        Assert.Equal(RankID.RANK_0, MyGame.ranks.GetCurrentRank().id);
        Assert.Equal(RankID.BRONZEi, MyGame.ranks.GetNextRank().id);
        Assert.True(MyGame.cars.IsUnlocked(CarID.XIEYANG));
        Assert.False(MyGame.cars.IsUnlocked(CarID.CAR02));

        MyGame.data.AddCurrency(CurrencyID.CUP, 19);
        Assert.Equal(RankID.RANK_0, MyGame.ranks.GetCurrentRank().id);
        MyGame.data.AddCurrency(CurrencyID.CUP, 1);
        Assert.Equal(RankID.BRONZEi, MyGame.ranks.GetCurrentRank().id);
        Assert.True(MyGame.cars.IsUnlocked(CarID.CAR02));
        Assert.False(MyGame.cars.IsUnlocked(CarID.CAR03));

        MyGame.data.AddCurrency(CurrencyID.CUP, 4000);
        Assert.Equal(RankID.LEGENDARYv, MyGame.ranks.GetCurrentRank().id);
        Assert.Null(MyGame.ranks.GetNextRank());
        Assert.True(MyGame.cars.IsUnlocked(CarID.CAR15));
    }
}

/// <summary>
/// The save format, the new-day reset and the number and time formats.
/// </summary>
public class SaveAndFormatRuleTests
{
    [Fact]
    public void EachSectionRefusesANewerVersion()
    {
        // For each save file, the first four bytes are overwritten with the int 3 and loading a
        // new GameData must throw IOException. The saved bytes are then put back, so each file is
        // tested alone.
        string folder = Game.Start();
        Player.Frame();
        foreach (string file in new[] { "CurrencyData", "TimeData", "ChestData", "CarData", "RankData" }) {
            string path = Path.Combine(folder, file);
            byte[] saved = File.ReadAllBytes(path);
            byte[] newer = (byte[])saved.Clone();
            BitConverter.GetBytes(3).CopyTo(newer, 0);
            File.WriteAllBytes(path, newer);
            Assert.Throws<IOException>(() => new GameData());
            File.WriteAllBytes(path, saved);
        }
    }

    [Fact]
    public void ANewDayResetsTheRacerChestOnce()
    {
        // The store is built before Game.Start and initialised after it. Eleven daily counts stop
        // at 10, and opening uses up today's racer chest.
        StoreChestData chests = new StoreChestData("ChestData");
        Game.Start();
        chests.Init();
        chests.AddGeneral(ChestID.GOLD);
        for (int i = 0; i < 11; i++) {
            chests.AddDailyCount();
        }
        Assert.Equal(10, chests.GetRacerCount());
        Assert.True(chests.CanOpenRacer());
        chests.OpenRacer();
        Assert.False(chests.CanOpenRacer());

        // ResetNewDay clears the racer count and taken flag but keeps the general queue.
        chests.ResetNewDay();
        Assert.Equal(0, chests.GetRacerCount());
        Assert.False(chests.IsGotRacer());
        Assert.Equal(ChestID.GOLD, chests.GetGeneralQueue()[0]);
    }

    [Fact]
    public void StringUtilsFormatsNumbersMoneyAndTimes()
    {
        // The same builder is reused, and each expectation holds only the latest text, so each
        // call is expected to replace the builder's contents.
        StringBuilder sb = new StringBuilder();
        StringUtils.moneyToSDKString(1234567, sb);
        Assert.Equal("1,234,567", sb.ToString());
        StringUtils.moneyToSDKString(-1234, sb);
        Assert.Equal("-1,234", sb.ToString());
        StringUtils.moneyToSDKString(999, sb);
        Assert.Equal("999", sb.ToString());
        StringUtils.intToSDKString(1000000, false, sb);
        Assert.Equal("1000000", sb.ToString());
        // 3725.5 seconds is 1h 2m 5.5s, shown with one decimal. 65.05 seconds has no hour part and
        // is shown with two decimals.
        StringUtils.timeToSDKString(3725.5f, 1, sb);
        Assert.Equal("01:02:05.5", sb.ToString());
        StringUtils.timeToSDKString(65.05f, 2, sb);
        Assert.Equal("01:05.05", sb.ToString());
        // multiply2 doubles each number in the text: 4.99 becomes 9.98 and x2 becomes x4.00.
        // float2StringLimit2 cuts 3.14159 to 3.14 and keeps 2.05 as written.
        Assert.Equal("$9.98 x4.00", StringUtils.multiply2("$4.99 x2"));
        Assert.Equal("3.14", StringUtils.float2StringLimit2(3.14159f));
        Assert.Equal("2.05", StringUtils.float2StringLimit2(2.05f));
    }

    [Fact]
    public void PricesAndSavedTimesReadTheSameUnderAnotherCulture()
    {
        StoreChestData chests = new StoreChestData("ChestData");
        Game.Start();
        chests.Init();
        // The current culture is restored in finally, so a failure here cannot leave other tests
        // under de-DE.
        CultureInfo culture = CultureInfo.CurrentCulture;
        try {
            DateTime time = new DateTime(2026, 12, 13, 10, 0, 0);
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            // A countdown saved under en-US must read back unchanged under de-DE. multiply2 must
            // still treat '.' as the decimal point there.
            chests.SetCountdown(ChestID.FREE, time);
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(time, chests.GetCountdown(ChestID.FREE));
            Assert.Equal("$9.98", StringUtils.multiply2("$4.99"));
        } finally {
            CultureInfo.CurrentCulture = culture;
        }
        // A comma in the input is skipped as a group mark: 1234.50 doubled gives "$2469.00", with
        // no grouping in the output.
        Assert.Equal("$2469.00", StringUtils.multiply2("$1,234.50"));
    }
}

/// <summary>
/// The race's rules: lanes and tricks, boost, places.
/// </summary>
public class RaceRuleTests
{
    [Fact]
    public void ThePressChangesLanesOnTheGroundAndDoesATrickInTheAir()
    {
        Game.Start();
        Player.Click("Panel_Main/Down/Button_Play");
        // Two seconds into the race, one press and release on the ground moves the car over by
        // exactly LANE_WIDTH.
        Player.Wait(2);
        PlayerCar car = GameplayManager.Instance.GetLocalPlayer().m_playerCar;
        float x = car.transform.position.x;
        Player.Hold("Panel_Game/Buttons/Button_AerialTrick");
        Player.Release("Panel_Game/Buttons/Button_AerialTrick");
        Assert.Equal(x + PlayerCar.LANE_WIDTH, car.transform.position.x);

        // Steps up to 600 frames until the wheels leave the ground. One more frame lets the button
        // switch to its trick state.
        for (int i = 0; i < 600 && car.hasWheelsOnGround; i++) {
            Player.Frame();
        }
        Player.Frame();
        Assert.True(Game.Shown("Panel_Game/Buttons/Button_AerialTrick/AeriaTrick"));
        Assert.False(Game.Shown("Panel_Game/Buttons/Button_AerialTrick/ChangeLanes"));
        // Holding the trick for half a second in the air adds between 1 and 1.1 to the gauge
        // total, and the car stays in its lane.
        float stock = Gauge();
        Player.Hold("Panel_Game/Buttons/Button_AerialTrick");
        Player.Wait(0.5f);
        Player.Release("Panel_Game/Buttons/Button_AerialTrick");
        Assert.InRange(Gauge() - stock, 1f, 1.1f);
        Assert.Equal(x + PlayerCar.LANE_WIDTH, car.transform.position.x);
    }

    /// <summary>
    /// Adds up the three blue gauge sliders, so a gain that runs across sliders is counted in full.
    /// </summary>
    static float Gauge()
    {
        float stock = 0;
        for (int i = 0; i < 3; i++) {
            stock += Player.Find("Panel_Game/Sliders/Blue/" + i).GetComponent<UnityEngine.UI.Slider>().value;
        }
        return stock;
    }

    [Fact]
    public void ThePlaceIsTheNumberOfRacersOverTheLineBefore()
    {
        Game.Start();
        // With seed 1 the popup shows 3rd Place, while GetRaceProgress is 1 for racers 2 and 3 and
        // below 1 for racer 1.
        UnityEngine.Random.InitState(1);
        Player.Click("Panel_Main/Down/Button_Play");
        for (int i = 0; i < 120 && !Game.Shown("Popup_Finish"); i++) {
            Player.Wait(1);
        }
        Assert.Equal("3rd Place", Game.Text("Popup_Finish/Ranking/Text"));
        Assert.True(GameplayManager.Instance.GetRaceProgress(1) < 1f);
        Assert.Equal(1f, GameplayManager.Instance.GetRaceProgress(2));
        Assert.Equal(1f, GameplayManager.Instance.GetRaceProgress(3));
    }
}
