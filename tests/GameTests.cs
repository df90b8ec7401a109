/*
 * Plays the console scene from example/ with xUnit and checks both the Data fields and the shown
 * texts. xUnit makes a new instance for each test. Its constructor points
 * Application.persistentDataPath at a fresh temporary folder before Scene.Load, so PlayerPrefs
 * only touches that test's save, and Dispose deletes the folder. Parallel runs are off because the
 * scene list, Controller.instance, Methods.NotationSettings and persistentDataPath are static and
 * shared.
 */
using System;
using System.IO;
using System.Linq;
using BreakInfinity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scene that example/ builds, in a fresh save folder.
public class GameTests : IDisposable
{
    readonly string saveFolder = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        // Must be set before Scene.Load, so that even the first frame's PlayerPrefs use stays in
        // this folder.
        Application.persistentDataPath = saveFolder;
        Scene.Load();
    }

    public void Dispose() => Directory.Delete(saveFolder, true);

    /// <summary>
    /// Both read the statics on each use, so after a second Scene.Load they give the new
    /// Controller's Data and the new UpgradeManager.
    /// </summary>
    static Data data => Controller.instance.data;
    static UpgradeManager upgrades => UpgradeManager.instance;

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Assert.True(Scene.Play(line), line);
    }

    /// <summary>
    /// Unlike Scene.Items, this also finds hidden items. The parent check leaves out the prefab,
    /// and Single fails the test when no item or more than one matches.
    /// </summary>
    static Upgrades Item(string type, int ID) => MonoBehaviour.scene.OfType<Upgrades>().Single(item => item.UpgradeType == type && item.UpgradeID == ID && item.transform.parent != null);

    [Fact]
    public void NewGameShowsStartingValues()
    {
        var controller = Controller.instance;
        Assert.Equal("0.00 Cazzate", controller.CazzateText.text);
        Assert.Equal("+2.00 Cazzate", controller.cazzateClickPowerText.text);
        Assert.Equal("0.00 Pistacchi", controller.PistacchiText.text);
        Assert.Equal("Prestige!\n +1.00 Pistacchi", controller.PistacchiToGetText.text);
        Assert.Equal("Rebirth!\n +1.00 Anacardi", controller.AnacardiToGetText.text);
        Assert.Equal("1.00x", controller.PistacchiBoostText.text);
        Assert.Equal("1.00x", controller.AnacardiBoostText.text);
        Assert.Equal("0.00 /s", controller.ProductionText.text);
    }

    [Fact]
    public void ClickAddsClickPower()
    {
        Play("click", "click");
        Assert.Equal("4.00 Cazzate", Controller.instance.CazzateText.text);
    }

    [Fact]
    public void ClickUpgradesAreBoughtOneAndAll()
    {
        data.Cazzate = 2000;
        // The wait 0 frame reveals click upgrade 0 first; a buy line only finds visible items and
        // would otherwise be refused. The purchase then takes 50, leaving 1950.
        Play("wait 0", "buy click 0");
        Assert.Equal(1950, data.Cazzate.ToDouble());
        Assert.Equal("1", Item(Constants.CLICK, 0).LevelText.text);
        Assert.Equal("+18.67 Cazzate", Controller.instance.cazzateClickPowerText.text);

        Play("buyall");
        Assert.Equal(new[] { 2, 1, 1, 0, 0 }, data.clickUpgradeLevel);
    }

    [Fact]
    public void BuyMaxBuysTheCountItsItemShowsAndStaysAffordable()
    {
        data.Cazzate = 1000;
        Play("max");
        var item = Item(Constants.CLICK, 0);
        // Read before buying, because the frame after the purchase redraws the text from what is
        // left.
        int shown = int.Parse(item.NameText.text.Replace("Buy ", ""));
        Assert.Equal("Cost:932 Cazzate", item.CostText.text);

        Play("buy click 0");
        Assert.Equal(16, shown);
        Assert.Equal(shown, data.clickUpgradeLevel[0]);
        Assert.InRange(data.Cazzate.ToDouble(), 0, 1000 - 932 + 1);
    }

    [Theory]
    [InlineData(Constants.CLICK)]
    [InlineData(Constants.PRODUCTION)]
    [InlineData(Constants.PRESTIGE)]
    [InlineData(Constants.REBIRTH)]
    public void PurchaseThatCannotBePaidChangesNothing(string type)
    {
        // No frame runs: the calls go straight to UpgradeManager with a new save's zero of every
        // currency, and the whole Data must serialize the same afterwards.
        string before = JsonUtility.ToJson(data);
        upgrades.BuyUpgrade(type, 0);
        upgrades.BuyMaxUpgrade(type, 0);
        Assert.Equal(before, JsonUtility.ToJson(data));
    }

    [Fact]
    public void UpgradesAreRevealedAtTheirUnlockAndTheNextIsAdded()
    {
        // 24 and 25 sit just below and at the unlock of click upgrade 0; each wait 0 frame judges
        // the value set right before it.
        data.Cazzate = 24;
        Play("wait 0");
        Assert.False(upgrades.ClickManager.clickUpgrades[0].gameObject.activeSelf);

        data.Cazzate = 25;
        Play("wait 0");
        Assert.True(upgrades.ClickManager.clickUpgrades[0].gameObject.activeSelf);
        Assert.Equal(5, upgrades.ClickManager.clickUpgrades.Count);

        data.Cazzate = 1e4;
        Play("wait 0");
        Assert.Equal(6, upgrades.ClickManager.clickUpgrades.Count);
        Assert.Equal(6, data.clickUpgradeLevel.Count);
        Assert.Equal(6, data.clickUpgradeCount);
    }

    [Fact]
    public void ProductionGrowsCazzateOverTime()
    {
        data.Cazzate = 100;
        // 100 Cazzate pay exactly for production 0, leaving 0; its 5 per second over one 10-second
        // frame gives 50.
        Play("wait 0", "buy production 0");
        Assert.Equal("5.00 /s", Controller.instance.ProductionText.text);

        Play("wait 10");
        Assert.Equal(50, data.Cazzate.ToDouble(), 3);
    }

    [Fact]
    public void OfflineGainIsShownAndAddedAtTheNextStart()
    {
        data.Cazzate = 100;
        Play("wait 0", "buy production 0");
        // Backdates the saved time by one hour, in the ToBinary text that SaveSystem writes, so
        // the next load counts an hour away.
        PlayerPrefs.SetString("OfflineTime", DateTime.Now.AddHours(-1).ToBinary().ToString());

        Scene.Load();
        var offline = Controller.instance.OfflineManager;
        Assert.True(offline.offlinePopup.activeSelf);
        Assert.StartsWith("You were away for:\n00:01:00:0", offline.timeAwayText.text);
        Assert.StartsWith("You earned:\n1.80e3", offline.GainzText.text);
        // Cazzate were 0 after the purchase, so all 1800 come from the offline gain.
        Assert.Equal(1800, data.Cazzate.ToDouble(), 0);

        Play("close");
        Assert.False(offline.offlinePopup.activeSelf);
    }

    [Fact]
    public void PrestigeGivesPistacchiAndItsUpgradesRaiseBoostClickAndProduction()
    {
        data.Cazzate = 100;
        // maxCazzate 1e16 yields 151 Pistacchi, as the last theory also checks; NewRun then zeroes
        // Cazzate and every production level.
        data.maxCazzate = 1e16;
        data.productionUpgradeLevel[0] = 3;
        Play("prestige");
        Assert.Equal(151, data.Pistacchi.ToDouble(), 9);
        Assert.Equal(0, data.Cazzate.ToDouble());
        Assert.All(data.productionUpgradeLevel, level => Assert.Equal(0, level));

        Play("buy prestige 0", "buy prestige 1", "buy prestige 2");
        Assert.Equal(new[] { 1, 1, 1 }, data.prestigeUpgradeLevel);
        Assert.Equal((1 + 144 / 100.0) * 1.5, upgrades.PrestigeManager.BoostValue().ToDouble(), 9);
        Assert.Equal("3.66x", Controller.instance.PistacchiBoostText.text);
        Assert.Equal("+5.16 Cazzate", Controller.instance.cazzateClickPowerText.text);
        data.productionUpgradeLevel[0] = 1;
        // The level is set with no frame. One level of production 0 gives 5, times the 3.66
        // prestige boost, times 1.5 for the Production prestige level, times a rebirth boost of 1.
        Assert.Equal(5 * 3.66 * 1.5, upgrades.ProductionManager.PerSecond().ToDouble(), 9);
    }

    [Fact]
    public void RebirthGivesAnacardiResetsPrestigeAndItsUpgradesRaiseTheBoost()
    {
        data.Pistacchi = 5;
        data.maxPistacchi = 1e10;
        data.prestigeUpgradeLevel[0] = 2;
        Play("rebirth");
        Assert.Equal(151, data.Anacardi.ToDouble(), 9);
        Assert.Equal(0, data.Pistacchi.ToDouble());
        Assert.Equal(0, data.prestigeUpgradeLevel[0]);
        Assert.Equal("16.10x", Controller.instance.AnacardiBoostText.text);

        Play("buy rebirth 3");
        // Rebirth 3 costs 8 of the 151 Anacardi and adds 2: 1 + 14.3 + 2 = 17.3, up from 1 + 15.1
        // = 16.1.
        Assert.Equal("17.30x", Controller.instance.AnacardiBoostText.text);
    }

    [Theory]
    [InlineData(0, 12345, "1.23e4")]
    [InlineData(1, 123456, "123.46e3")]
    [InlineData(2, 1.5e3, "1.50a")]
    [InlineData(2, 1.5e84, "1.50ab")]
    [InlineData(3, 1.5e6, "1.50M")]
    [InlineData(3, 1.5e60, "1.50e60")]
    [InlineData(4, 1.5e6, "")]
    [InlineData(0, 1000, "1000.00")]
    public void NotationsShowNumbersOver1000(int notation, double value, string shown)
    {
        // Set directly, without Settings. The rows show that 4, outside the dropdown's 0 to 3,
        // gives an empty string, and that 1000 itself stays plain.
        Methods.NotationSettings = notation;
        Assert.Equal(shown, Methods.NotationMethod(value, "F2"));
    }

    [Fact]
    public void NotationIsChosenInSettingsAndKept()
    {
        data.Cazzate = 1.5e6;
        Play("notation 3");
        Assert.Equal("1.50M Cazzate", Controller.instance.CazzateText.text);

        // The reload must restore the choice from the save into both the dropdown and the shown
        // text.
        Scene.Load();
        Assert.Equal(3, Controller.instance.settings.notationDropdown.value);
        Assert.Equal("1.50M Cazzate", Controller.instance.CazzateText.text);
    }

    [Fact]
    public void SecondStartGoesOnWhereTheFirstEnded()
    {
        data.Cazzate = 1e4;
        Play("click", "buy click 0");
        // Keeps the first Data object. After the reload, data is the one read back from
        // PlayerPrefs, so the asserts compare values across a save and a load.
        var saved = data;

        Scene.Load();
        Assert.Equal(saved.Cazzate, data.Cazzate);
        Assert.Equal(saved.clickUpgradeLevel, data.clickUpgradeLevel);
        Assert.Equal(1, data.clickUpgradeLevel[0]);
        Assert.False(Controller.instance.OfflineManager.offlinePopup.activeSelf);

        // A save whose prestige list is shorter than its count gets the list filled up.
        PlayerPrefs.SetString("Data", PlayerPrefs.GetString("Data").Replace("\"prestigeUpgradeLevel\":[0,0,0]", "\"prestigeUpgradeLevel\":[]"));
        Scene.Load();
        Assert.Equal(new int[3], data.prestigeUpgradeLevel);
        Assert.Equal(3, upgrades.PrestigeManager.prestigeUpgrades.Count);
    }

    [Fact]
    public void FullResetZeroesCurrenciesAndLevelsKeepingListLengths()
    {
        data.Cazzate = 1e4;
        data.Anacardi = 3;
        // 1e4 Cazzate reveal production upgrades up to ID 3, whose 10800 unlock is not met, which
        // gives four level entries beside the six click entries. The reset zeroes them without
        // shortening the lists.
        Play("wait 0", "buy click 0", "buy production 0", "reset");
        Assert.Equal(0, data.Cazzate.ToDouble());
        Assert.Equal(0, data.Anacardi.ToDouble());
        Assert.False(data.OfflineCheck);
        Assert.Equal(new int[6], data.clickUpgradeLevel);
        Assert.Equal(new int[4], data.productionUpgradeLevel);
    }

    /// <summary>
    /// With no maximum reached yet, each currency still gives 1; the second row is the same 151
    /// that the prestige and rebirth tests use.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1, 1)]
    [InlineData(1e16, 1e10, 151, 151)]
    public void PistacchiAndAnacardiToGet(double maxCazzate, double maxPistacchi, double pistacchi, double anacardi)
    {
        data.maxCazzate = maxCazzate;
        data.maxPistacchi = maxPistacchi;
        Assert.Equal(pistacchi, Controller.instance.PistacchiToGet().ToDouble(), 9);
        Assert.Equal(anacardi, Controller.instance.AnacardiToGet().ToDouble(), 9);
    }
}
