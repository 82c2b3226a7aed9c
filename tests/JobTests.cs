/*
 * Drives the game through its screen the way a player would. Game.Start starts the game and
 * returns its save folder, and passing that folder back starts again from the saved files. Player
 * clicks, holds, releases, waits and steps frames. Game.Text, Game.Shown and Game.Currency read
 * back what the screen and data show. State is set either by clicking or by calling MyGame.data
 * directly, and the screen is then read after a click, wait or frame. A fixed UnityEngine.Random
 * seed makes races repeat from run to run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played through the screen as a user plays it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Path prefixes used by the tests below: the main panel, the first of the four general chest
    /// slots, the free chest, the racer chest, and the quick-open popup.
    /// </summary>
    const string MAIN = "Panel_Main/";
    const string SLOT0 = "Panel_Main/Left/Items/0/Item_GeneralChest/";
    const string FREE = "Panel_Main/Left/FreeChestRoot/Item_FreeChest/";
    const string RACER = "Panel_Main/Left/DailyChestRoot/Item_RacerChest/";
    const string QUICK = "Popup_QuickOpenChest/";

    [Fact]
    public void StartShowsTheMainScreen()
    {
        // The expected starting state has 1,000 coins with the digits grouped, 50 gems, full power
        // at 10/10, no cups and no rank.
        Game.Start();

        Assert.Equal("1,000", Game.Text("Item_TopBar/Coin/Text_Number"));
        Assert.Equal("50", Game.Text("Item_TopBar/Gem/Text_Number"));
        Assert.Equal("10/10", Game.Text("Item_TopBar/Power/Text_Number"));
        Assert.Equal("0", Game.Text(MAIN + "Left/Cup/Text_Number"));
        Assert.Equal("Unranked", Game.Text(MAIN + "Left/Item_RankIcon/Text_Name"));
        Assert.Equal("Play", Game.Text(MAIN + "Down/Button_Play/Text"));
        // Each of the four general slots is expected empty: placeholder text and no chest icon.
        // The free chest is already counting down.
        for (int i = 0; i < 4; i++) {
            Assert.Equal("Chest slot", Game.Text(MAIN + "Left/Items/" + i + "/Item_GeneralChest/Slot/Text"));
            Assert.False(Game.Shown(MAIN + "Left/Items/" + i + "/Item_GeneralChest/Image_Icon"));
        }
        Assert.True(Game.Shown(FREE + "Countdown/Text_Time"));
    }

    [Fact]
    public void ProgressIsRestoredAndANewDayResetsOnlyTheRacerChest()
    {
        // The folder returned here is passed back to Game.Start further down, so every check after
        // that restart tests a value that survived saving and loading.
        string folder = Game.Start();
        Player.Click("Item_TopBar/Gem/Button_Add");
        MyGame.data.AddCurrency(CurrencyID.CUP, 25);
        MyGame.data.AddCommonItem(new CommonItemData(CarID.CAR02, 1));
        MyGame.data.AddCarFragment(CarID.CAR03, 4);
        MyGame.data.AddCarLevel(CarID.XIEYANG);
        MyGame.data.AddGeneralChest();
        MyGame.data.GetRankReward(RankID.BRONZEi);
        // Ten racer chest points make the racer chest openable, and opening it marks it as taken
        // for today.
        for (int i = 0; i < 10; i++) {
            MyGame.data.AddRacerChest();
        }
        MyGame.data.OpenRacerChest();
        // A frame is stepped so the changes are processed before the save folder is loaded again.
        Player.Frame();

        Game.Start(folder);
        Assert.Equal("56", Game.Text("Item_TopBar/Gem/Text_Number"));
        Assert.Equal("25", Game.Text(MAIN + "Left/Cup/Text_Number"));
        Assert.True(MyGame.data.IsCarOwned(CarID.CAR02));
        Assert.Equal(4, MyGame.data.GetCarFragmentCount(CarID.CAR03));
        Assert.False(MyGame.data.IsCarOwned(CarID.CAR03));
        Assert.Equal(1, MyGame.data.GetCarLevel(CarID.XIEYANG));
        // The first general chest added is SILVER, as the chest queue rule expects for the first
        // two adds.
        Assert.Equal(ChestID.SILVER, MyGame.data.GetGeneralChestQueue()[0]);
        Assert.True(MyGame.data.IsGotRank(RankID.BRONZEi));
        Assert.True(MyGame.data.IsGotRacer());
        Assert.True(Game.Shown(RACER + "Tomorrow/Text_Got"));

        // The save was made yesterday.
        string timeFile = Path.Combine(folder, "TimeData");
        // Overwrites the four bytes at offset 4 of TimeData with TimeUtil.GetTimeSpanDays() minus
        // one, in BitConverter's machine byte order. The rest of the file keeps its saved bytes.
        byte[] bytes = File.ReadAllBytes(timeFile);
        BitConverter.GetBytes(TimeUtil.GetTimeSpanDays() - 1).CopyTo(bytes, 4);
        File.WriteAllBytes(timeFile, bytes);

        // After the new-day reload only the racer chest resets: its count and taken flag clear,
        // while gems and the general chest queue keep their values.
        Game.Start(folder);
        Assert.Equal(0, MyGame.data.GetRacerChestCount());
        Assert.False(MyGame.data.IsGotRacer());
        Assert.False(Game.Shown(RACER + "Tomorrow/Text_Got"));
        Assert.Equal(56, Game.Currency(CurrencyID.GEM));
        Assert.Equal(ChestID.SILVER, MyGame.data.GetGeneralChestQueue()[0]);
    }

    [Fact]
    public void TopBarButtonsAddOneAndGroupTheDigits()
    {
        Game.Start();
        // The coin total is 1000 + 233 + 1 from the button = 1234, shown as "1,234". Power goes
        // one past its maximum to 11/10, so the add button is not capped at the maximum.
        MyGame.data.AddCurrency(CurrencyID.COIN, 233);

        Player.Click("Item_TopBar/Coin/Button_Add");
        Player.Click("Item_TopBar/Gem/Button_Add");
        Player.Click("Item_TopBar/Power/Button_Add");

        Assert.Equal("1,234", Game.Text("Item_TopBar/Coin/Text_Number"));
        Assert.Equal("51", Game.Text("Item_TopBar/Gem/Text_Number"));
        Assert.Equal("11/10", Game.Text("Item_TopBar/Power/Text_Number"));
    }

    [Fact]
    public void PlaySpendsPowerLoadsTheRaceAndBackReturnsToTheMenu()
    {
        Game.Start();
        // All ten power is drained, so the first Play press shows the message and no loading
        // panel.
        MyGame.data.ConsumeCurrency(CurrencyID.POWER, 10);
        Player.Click(MAIN + "Down/Button_Play");
        Assert.Equal("Not enough energy", Game.Text("Popup_Message/0"));
        Assert.False(Game.Shown("Panel_Loading"));

        // With power back at 10, the press spends one (9/10) and the loading panel appears at once
        // with its text and a percentage.
        MyGame.data.AddCurrency(CurrencyID.POWER, 10);
        Player.Click(MAIN + "Down/Button_Play");
        Assert.Equal("9/10", Game.Text("Item_TopBar/Power/Text_Number"));
        Assert.True(Game.Shown("Panel_Loading/Item_Loading/Text_Info"));
        Assert.Equal("Loading", Game.Text("Panel_Loading/Text_Loading"));
        Assert.EndsWith("%", Game.Text("Panel_Loading/Text_Progress"));

        // After three seconds loading is over. The race shows speed 120, the same Speed value the
        // garage shows for the starting car.
        Player.Wait(3);
        Assert.False(Game.Shown("Panel_Loading"));
        Assert.Equal("120", Game.Text("Panel_Game/Speed/Text"));
        Assert.True(Player.Find("Panel_Game/PlayersProgress/Slider0").GetComponent<Slider>().value > 0);
        Assert.True(Game.Shown("Panel_Game/Buttons/Button_AerialTrick/ChangeLanes"));
        Assert.True(Game.Shown("Panel_Game/Buttons/Button_Boost/NotBoost"));

        // Eleven more seconds fill the first blue gauge slider and switch the boost button to its
        // Boost state. Holding it for one frame raises the shown speed from 120 to 180.
        Player.Wait(11);
        Assert.Equal(1f, Player.Find("Panel_Game/Sliders/Blue/0").GetComponent<Slider>().value);
        Assert.True(Game.Shown("Panel_Game/Buttons/Button_Boost/Boost"));
        Player.Hold("Panel_Game/Buttons/Button_Boost");
        Player.Frame();
        Assert.Equal("180", Game.Text("Panel_Game/Speed/Text"));
        Player.Release("Panel_Game/Buttons/Button_Boost");

        // Back goes straight from the race to the menu, and the active scene becomes "Empty".
        Player.Click("Panel_Game/Buttons/Button_Back");
        Assert.True(Game.Shown(MAIN + "Down/Button_Play"));
        Assert.False(Game.Shown("Panel_Game"));
        Assert.Equal("Empty", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheFinishPopupGivesTheRewardsAndOkReturnsToTheMenu()
    {
        Game.Start();
        // A fixed seed makes the race result, and so the rewards checked below, the same on every
        // run.
        UnityEngine.Random.InitState(7);
        Player.Click(MAIN + "Down/Button_Play");
        // Waits in one-second steps, at most 120 of them, until the finish popup appears.
        for (int i = 0; i < 120 && !Game.Shown("Popup_Finish"); i++) {
            Player.Wait(1);
        }

        // The place is read from the first character of the ranking text. For "3rd Place" that
        // gives 3 - 1 = 2, the zero-based index into DBGameRewards.
        int place = int.Parse(Game.Text("Popup_Finish/Ranking/Text").Substring(0, 1)) - 1;
        DBGameReward reward = MyGame.GameDB.DBGameRewards[place];
        Assert.Equal("Finish", Game.Text("Popup_Finish/Title/Text"));
        Assert.Equal("+" + reward.cup, Game.Text("Popup_Finish/Cup/Text"));
        Assert.Equal("+" + reward.coin, Game.Text("Popup_Finish/Coin/Text"));
        Assert.Matches(@"^\+[12]$", Game.Text("Popup_Finish/Car/Text"));
        Assert.Equal("Silver Chest", Game.Text("Popup_Finish/Chest/Text"));
        // Cups started at zero, so the total equals this race's cup reward, and the distance to
        // the next rank is that rank's cupCount minus the reward.
        Assert.Equal(reward.cup.ToString(), Game.Text("Popup_Finish/CupAll/Text"));
        DBRank next = MyGame.ranks.GetNextRank();
        Assert.Equal((next.cupCount - reward.cup) + " more cups to the next rank", Game.Text("Popup_Finish/CupNext/Text_Next"));
        Assert.Equal(1000 + reward.coin, Game.Currency(CurrencyID.COIN));
        // Finishing adds one racer chest point. The silver chest won goes into slot 0, whose
        // activate button shows after OK.
        Assert.Equal(1, MyGame.data.GetRacerChestCount());

        Player.Click("Popup_Finish/Button_OK");
        Assert.False(Game.Shown("Popup_Finish"));
        Assert.Equal(reward.cup.ToString(), Game.Text(MAIN + "Left/Cup/Text_Number"));
        Assert.True(Game.Shown(SLOT0 + "Button_Active"));
        Assert.True(Game.Shown(RACER + "Count/Stars/Item_Start0/Item_RacerChestStar/Image_Icon"));
    }

    [Fact]
    public void AGeneralChestOpensOnceItsTimeIsUpAndKeepsItsRewards()
    {
        Game.Start();
        // Two chests fill slots 0 and 1, and the one-second wait lets the slots show them.
        MyGame.data.AddGeneralChest();
        MyGame.data.AddGeneralChest();
        Player.Wait(1);

        // Slot 0 is activated first. Activating slot 1 while slot 0 counts down is expected to
        // change nothing, so the opening index stays 0 and slot 1 remains activatable later.
        Player.Click(SLOT0 + "Button_Active");
        Player.Click("Panel_Main/Left/Items/1/Item_GeneralChest/Button_Active");
        Assert.Equal(0, MyGame.data.GetGeneralChestOpeningIndex());
        // A silver chest reads "2h59m" a moment after it starts. Taking 180 minutes off below is
        // enough to finish it.
        Assert.Equal("2h59m", Game.Text(SLOT0 + "Countdown/Text_Time"));
        Assert.False(Game.Shown(SLOT0 + "Button_Open"));

        // Once the time is gone, a one-second wait lets the open button appear.
        MyGame.data.MinusChestTime(ChestID.SILVER, 180);
        Player.Wait(1);
        Player.Click(SLOT0 + "Button_Open");
        Assert.True(Game.Shown("ChestShow/ChestRoot"));
        int coins = Game.Currency(CurrencyID.COIN);
        // The coins are read after Open but before the show, so they already include the rolled
        // reward. The first card returned by OpenChestShow is that coin amount, so 1000 plus it
        // must equal the total.
        List<string> cards = Game.OpenChestShow();

        // A chest shows two or three cards. Afterwards slot 0 is empty, nothing is opening, and
        // slot 1 can still be activated.
        Assert.InRange(cards.Count, 2, 3);
        Assert.Equal(1000 + int.Parse(cards[0]), coins);
        Assert.False(Game.Shown(SLOT0 + "Image_Icon"));
        Assert.False(MyGame.data.HasGeneralChestOpening());
        Assert.True(Game.Shown("Panel_Main/Left/Items/1/Item_GeneralChest/Button_Active"));
    }

    [Fact]
    public void QuickOpenTakesGemsOrAVideoCutsTheWait()
    {
        Game.Start();
        MyGame.data.AddGeneralChest();
        Player.Wait(1);
        Player.Click(SLOT0 + "Button_Active");
        // A fresh silver chest costs 35 gems to quick-open. The video takes off one hour, leaving
        // 1h59m and a price of 23.
        Player.Click(SLOT0 + "Button_Quick");
        Assert.Equal("35", Game.Text(QUICK + "Button_Gem/Text_Gem"));
        Assert.Equal("Skip 1h", Game.Text(QUICK + "Button_Video/Text"));

        Player.Click(QUICK + "Button_Video");
        Assert.Equal("1h59m", Game.Text(QUICK + "Countdown/Text_Time"));
        Assert.Equal("23", Game.Text(QUICK + "Button_Gem/Text_Gem"));

        // This leaves 50 - 40 = 10 gems, fewer than 23, so paying fails with a message and the
        // slot keeps counting down.
        MyGame.data.ConsumeCurrency(CurrencyID.GEM, 40);
        Player.Click(QUICK + "Button_Gem");
        Assert.Equal("Not enough gems", Game.Text("Popup_Message/0"));
        Assert.True(Game.Shown(SLOT0 + "Countdown"));

        // With 50 gems again the popup is reopened and paid, leaving 50 - 23 = 27.
        MyGame.data.AddCurrency(CurrencyID.GEM, 40);
        Player.Click(SLOT0 + "Button_Quick");
        Player.Click(QUICK + "Button_Gem");
        Assert.Equal(50 - 23, Game.Currency(CurrencyID.GEM));
        Game.OpenChestShow();
        Assert.False(Game.Shown(SLOT0 + "Image_Icon"));
    }

    [Fact]
    public void TheFreeChestCountsDownThenOpens()
    {
        Game.Start();
        // The free chest starts at four hours, read as 3h59m a moment later. Taking 240 minutes
        // off makes it openable.
        Assert.Equal("3h59m", Game.Text(FREE + "Countdown/Text_Time"));
        Assert.False(Game.Shown(FREE + "Button_Open"));

        // After the chest opens, its countdown starts over at the same four hours.
        MyGame.data.MinusChestTime(ChestID.FREE, 240);
        Player.Wait(1);
        Player.Click(FREE + "Button_Open");
        Assert.InRange(Game.OpenChestShow().Count, 2, 3);
        Assert.True(Game.Shown(FREE + "Countdown"));
        Assert.Equal("3h59m", Game.Text(FREE + "Countdown/Text_Time"));
    }

    [Fact]
    public void TheRacerChestOpensAfterTenRacesOnceADay()
    {
        Game.Start();
        const string STARS = RACER + "Count/Stars/Item_Start";
        // Nine racer points light stars 0 to 8 but not star 9, and the open button stays hidden.
        for (int i = 0; i < 9; i++) {
            MyGame.data.AddRacerChest();
        }
        // The test goes to the rank panel and back so the main screen is shown again before its
        // stars are read.
        Player.Click(MAIN + "Down/Button_Rank");
        Player.Click("Panel_Rank/Button_Back");
        Assert.True(Game.Shown(STARS + "8/Item_RacerChestStar/Image_Icon"));
        Assert.False(Game.Shown(STARS + "9/Item_RacerChestStar/Image_Icon"));
        Assert.False(Game.Shown(RACER + "Button_Open"));

        // Eleven adds leave the count at 10, not 11: it stops at ten.
        MyGame.data.AddRacerChest();
        MyGame.data.AddRacerChest();
        Assert.Equal(10, MyGame.data.GetRacerChestCount());
        Player.Click(MAIN + "Down/Button_Rank");
        Player.Click("Panel_Rank/Button_Back");
        Assert.True(Game.Shown(RACER + "Button_Open"));

        // Once opened, the racer chest shows its "got" text instead of the open button and cannot
        // be opened again today.
        Player.Click(RACER + "Button_Open");
        Game.OpenChestShow();
        Assert.True(Game.Shown(RACER + "Tomorrow/Text_Got"));
        Assert.False(Game.Shown(RACER + "Button_Open"));
        Assert.False(MyGame.data.CanOpenRacer());
    }

    [Fact]
    public void TheGarageEquipsAndUpgradesCars()
    {
        Game.Start();
        const string CARS = "Panel_Garage/tabs/Scroll View/Viewport/Content/";
        // Twenty cups reach Bronze I. In the car list, car #2 stays locked until Bronze III.
        MyGame.data.AddCurrency(CurrencyID.CUP, 20);
        MyGame.data.AddCommonItem(new CommonItemData(CarID.CAR02, 1));
        Player.Click(MAIN + "Down/Button_Garage");

        Assert.Equal("Sunset", Game.Text("Panel_Garage/Info_Root/Info_Car/Text_Name"));
        Assert.Equal("Level 1", Game.Text("Panel_Garage/Info_Root/Info_Car/Text_Level"));
        Assert.Equal("Speed", Game.Text("Panel_Garage/Info_Root/Info_Car/Attributes/2/Text_Name"));
        Assert.Equal("120", Game.Text("Panel_Garage/Info_Root/Info_Car/Attributes/2/Text_Value"));
        Assert.True(Game.Shown(CARS + "Item_Car#0/Image_Selected"));
        Assert.True(Game.Shown(CARS + "Item_Car#2/Image_Lock"));
        Assert.Equal("Unlocks at Bronze III", Game.Text(CARS + "Item_Car#2/Text_Info"));
        Assert.False(Game.Shown(CARS + "Item_Car#1/Image_Owned"));
        Assert.True(Game.Shown(CARS + "Item_Car#3/Image_Owned"));

        // Short of fragments the upgrade does nothing.
        Player.Click("Panel_Garage/Buttons/Button_Upgrade");
        Assert.Equal(0, MyGame.data.GetCarLevel(CarID.XIEYANG));
        // Two XIEYANG fragments are enough. The upgrade takes both plus 100 coins (1000 → 900),
        // and the shown level goes from "Level 1" to "Level 2" because the shown level is the
        // stored level plus one.
        MyGame.data.AddCarFragment(CarID.XIEYANG, 2);
        Player.Click("Panel_Garage/Buttons/Button_Upgrade");
        Assert.Equal("Level 2", Game.Text("Panel_Garage/Info_Root/Info_Car/Text_Level"));
        Assert.Equal(900, Game.Currency(CurrencyID.COIN));
        Assert.Equal(0, MyGame.data.GetCarFragmentCount(CarID.XIEYANG));

        // Selecting car #1 shows Sparrow. Use equips CAR02, marks it selected and hides the Use
        // button.
        Player.Click(CARS + "Item_Car#1");
        Assert.Equal("Sparrow", Game.Text("Panel_Garage/Info_Root/Info_Car/Text_Name"));
        Player.Click("Panel_Garage/Buttons/Button_Use");
        Assert.Equal(CarID.CAR02, MyGame.data.GetUsedCarID());
        Assert.True(Game.Shown(CARS + "Item_Car#1/Image_Selected"));
        Assert.False(Game.Shown("Panel_Garage/Buttons/Button_Use"));

        // Nine levels bring CAR02 to its top level. Selecting another car and then it again makes
        // the garage show Max instead of Upgrade.
        for (int i = 0; i < 9; i++) {
            MyGame.data.AddCarLevel(CarID.CAR02);
        }
        Player.Click(CARS + "Item_Car#0");
        Player.Click(CARS + "Item_Car#1");
        Assert.True(Game.Shown("Panel_Garage/Buttons/Button_Max"));
        Assert.False(Game.Shown("Panel_Garage/Buttons/Button_Upgrade"));
        // Leaving the garage puts the equipped car's model, "Car02", as the first child of
        // ModelShowManager's CarRoot.
        Player.Click("Panel_Garage/Buttons/Button_Back");
        Assert.Equal("Car02", ModelShowManager.Instance.transform.Find("CarRoot").GetChild(0).name);
    }

    [Fact]
    public void TheRankLadderGivesARanksGemsOnceItsCupsAreReached()
    {
        Game.Start();
        // With 30 cups, Bronze I (20 cups) can be claimed but Bronze II cannot. "20 more" means
        // Bronze II needs 50 cups. Row #25 is Bronze I, row #24 is Bronze II, and row #26 is not
        // shown.
        MyGame.data.AddCurrency(CurrencyID.CUP, 30);
        Player.Click(MAIN + "Down/Button_Rank");
        const string BRONZE1 = "Panel_Rank/Items/Scroll View/Viewport/Content/Item_Rank#25/";
        const string BRONZE2 = "Panel_Rank/Items/Scroll View/Viewport/Content/Item_Rank#24/";

        Assert.Equal("Bronze I", Game.Text(BRONZE1 + "Text_Name"));
        Assert.True(Game.Shown(BRONZE1 + "Button_Get"));
        Assert.False(Game.Shown(BRONZE2 + "Button_Get"));
        Assert.Equal("20 more cups to the next rank", Game.Text(BRONZE2 + "Text_Next"));
        Assert.False(Game.Shown("Panel_Rank/Items/Scroll View/Viewport/Content/Item_Rank#26"));

        // Claiming gives five gems (50 → 55) and swaps the claim button for the got mark, so a
        // rank pays only once.
        Player.Click(BRONZE1 + "Button_Get");
        Assert.Equal(55, Game.Currency(CurrencyID.GEM));
        Assert.True(Game.Shown(BRONZE1 + "Image_Got"));
        Assert.False(Game.Shown(BRONZE1 + "Button_Get"));
    }

    [Fact]
    public void PowerRefillsOverTimeUpToItsMaximum()
    {
        Game.Start();
        // Three power are spent, leaving 7/10.
        MyGame.power.Minus();
        MyGame.power.Minus();
        MyGame.power.Minus();
        Assert.Equal("7/10", Game.Text("Item_TopBar/Power/Text_Number"));

        // The last power update time is written 25 minutes back as an invariant-culture string.
        // The next second refills two points, to 9/10.
        MyGame.data.SetPowerUpdateTime(TimerManager.DataType.POWER, DateTime.Now.AddMinutes(-25).ToString(CultureInfo.InvariantCulture));
        Player.Wait(1);
        Assert.Equal("9/10", Game.Text("Item_TopBar/Power/Text_Number"));

        // Five hours back would refill more than the three missing points, but the total stops at
        // 10/10.
        MyGame.data.SetPowerUpdateTime(TimerManager.DataType.POWER, DateTime.Now.AddHours(-5).ToString(CultureInfo.InvariantCulture));
        Player.Wait(1);
        Assert.Equal("10/10", Game.Text("Item_TopBar/Power/Text_Number"));
    }

    [Fact]
    public void TheUmengDemoScreensLoadTheirScenesAndStartAnalytics()
    {
        Player.Reset();
        List<string> logs = new List<string>();
        // Collects every logged message. Umeng.Analytics logs only while its flag is on, and
        // SetLogEnabled sets the flag before logging, so a "SetLogEnabled" line appears only when
        // logging was switched on.
        Application.LogCallback log = (condition, stackTrace, type) => logs.Add(condition);
        Application.logMessageReceived += log;
        try {
            // The Entry component gets one frame to build its screen. Clicking its
            // "AnalyticsEntry" button then loads the scene of that name.
            new GameObject("Entry").AddComponent<Entry>();
            Player.Frame();
            Player.Click("AnalyticsEntry");
            Assert.Equal("AnalyticsEntry", SceneManager.GetActiveScene().name);

            // The next screen's component is added by hand in the loaded scene. Its "Game" button
            // loads the Game scene.
            new GameObject("AnalyticsEntry").AddComponent<AnalyticsEntry>();
            Player.Frame();
            Assert.Contains(logs, line => line.Contains("SetLogEnabled"));
            Player.Click("Game");
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
        } finally {
            // The handler is removed in finally, so later tests do not keep adding to this list
            // even when an assertion fails.
            Application.logMessageReceived -= log;
        }
    }

    [Fact]
    public void EffectsPlayAndClearAndParticlesFlyToTheirTarget()
    {
        Player.Reset();
        // The object stays inactive while pool and explosion are assigned, so Unity runs the
        // manager's Awake and OnEnable only once the fields are set. The "Spent" child gives
        // ClearPool something to remove.
        GameObject fx = new GameObject("FXManager");
        fx.SetActive(false);
        FXManager manager = fx.AddComponent<FXManager>();
        manager.pool = new GameObject("Pool").transform;
        manager.explosion = new GameObject("Explosion").AddComponent<ParticleSystem>();
        new GameObject("Spent").transform.SetParent(manager.pool);
        fx.SetActive(true);

        // Playing the explosion with scale 2 is expected to set a uniform localScale of (2,2,2).
        // The position passed does not affect the scale.
        FXManager.Instance.PlayExplosion(new Vector3(1, 2, 3), 2f);
        Assert.True(manager.explosion.isPlaying);
        Assert.Equal(new Vector3(2, 2, 2), manager.explosion.transform.localScale);
        FXManager.Instance.ClearPool();
        Assert.Equal(0, manager.pool.childCount);

        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(10, 0, 0);
        // The same inactive-then-activate order gives ParticleTarget its target and speed before
        // it is enabled. Five particles are then emitted.
        GameObject particles = new GameObject("Particles");
        particles.SetActive(false);
        ParticleSystem system = particles.AddComponent<ParticleSystem>();
        ParticleTarget pull = particles.AddComponent<ParticleTarget>();
        pull.targetTransform = target.transform;
        pull.speed = 0.1f;
        particles.SetActive(true);
        system.Emit(5);

        // After 0.4 seconds the first particle is still at the origin. After two more seconds all
        // five are still alive, and the last one is within 0.1 of the target's x of 10.
        ParticleSystem.Particle[] read = new ParticleSystem.Particle[5];
        Player.Wait(0.4f);
        system.GetParticles(read);
        Assert.Equal(Vector3.zero, read[0].position);
        Player.Wait(2);
        Assert.Equal(5, system.GetParticles(read));
        Assert.InRange(read[4].position.x, 9.9f, 10f);
    }
}
