using UnityEngine;
public class UpgradeManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so it is null until an UpgradeManager has awakened, and a later
    /// instance's Awake overwrites it.
    /// </summary>
    public static UpgradeManager instance;
    public PrestigeManager PrestigeManager;
    public ProductionManager ProductionManager;
    public ClickManager ClickManager;
    public RebirthManager RebirthManager;
    void Awake() {
        instance = this;
    }
    /// <summary>
    /// Aligns the saved counts and level lists first, then calls Init on the four managers, so each
    /// Init runs after the lists have been resized.
    /// </summary>
    public void StartUpgradeManager() {
        UpdateUpgradesCount();
        InitManagers();
    }
    /// <summary>
    /// Routes a purchase by category string to the matching manager; a type matching none of the
    /// four constants falls through the switch and nothing happens.
    /// </summary>
    public void BuyUpgrade(string type, int UpgradeID) {        
        switch (type) {
            case Constants.CLICK:
                ClickManager.Buy(UpgradeID);
                break;
            case Constants.PRODUCTION:
                ProductionManager.Buy(UpgradeID);
                break;
            case Constants.PRESTIGE:
                PrestigeManager.Buy(UpgradeID);
                break;
            case Constants.REBIRTH:
                RebirthManager.Buy(UpgradeID);
                break;
        }
    }
    /// <summary>
    /// Uses the same routing as BuyUpgrade but calls each manager's BuyMax instead of Buy.
    /// </summary>
    public void BuyMaxUpgrade(string type, int UpgradeID) {        
        switch (type) {
            case Constants.CLICK:
                ClickManager.BuyMax(UpgradeID);
                break;
            case Constants.PRODUCTION:
                ProductionManager.BuyMax(UpgradeID);
                break;
            case Constants.PRESTIGE:
                PrestigeManager.BuyMax(UpgradeID);
                break;
            case Constants.REBIRTH:
                RebirthManager.BuyMax(UpgradeID);
                break;
        }
    }
    public void InitManagers() {
        PrestigeManager.Init();
        ProductionManager.Init();
        ClickManager.Init();
        RebirthManager.Init();
    }
    /// <summary>
    /// Only the production and click managers are checked, so prestige and rebirth readiness does
    /// not affect the result.
    /// </summary>
    public bool IsInitialized() {
        return ProductionManager.IsInitialized && ClickManager.IsInitialized;
    }
    /// <summary>
    /// Requires Controller.instance and its data to be set, or this throws. Each stored count is
    /// raised to its list's length if that is longer, and UpgradeCheck fills a shorter list up to
    /// the count.
    /// </summary>
    public void UpdateUpgradesCount() {
        Data data = Controller.instance.data;

        // For example, a stored count of 3 with 5 saved levels becomes 5, while a count of 7 with
        // 5 levels stays 7, so counts never decrease here.
        data.productionUpgradeCount = System.Math.Max(data.productionUpgradeCount, data.productionUpgradeLevel.Count);
        data.clickUpgradeCount = System.Math.Max(data.clickUpgradeCount, data.clickUpgradeLevel.Count);
        data.prestigeUpgradeCount = System.Math.Max(data.prestigeUpgradeCount, data.prestigeUpgradeLevel.Count);
        data.rebirthUpgradeCount = System.Math.Max(data.rebirthUpgradeCount, data.rebirthUpgradeLevel.Count);

        // Passing by ref lets UpgradeCheck replace the list object held in data, not only change
        // its contents.
        Methods.UpgradeCheck(ref data.productionUpgradeLevel, data.productionUpgradeCount);
        Methods.UpgradeCheck(ref data.clickUpgradeLevel, data.clickUpgradeCount);
        Methods.UpgradeCheck(ref data.prestigeUpgradeLevel, data.prestigeUpgradeCount);
        Methods.UpgradeCheck(ref data.rebirthUpgradeLevel, data.rebirthUpgradeCount);
    }
}
