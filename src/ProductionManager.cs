/*
 * Keeps the production upgrades, bought with Cazzate, which set the output per second. Init makes
 * one item per counted upgrade, or a first one when the count is 0. NewUpgrade keeps the cost,
 * multiplier, power and unlock lists in step with the items. Each Update reveals hidden items once
 * Cazzate reach their unlock, appends a new hidden upgrade whenever the last one is visible, and
 * redraws every item. PerSecond sums power times level and applies the prestige and rebirth
 * boosts.
 */
using System.Collections.Generic;
using BreakInfinity;
using UnityEngine;
using System;

public class ProductionManager : MonoBehaviour
{
    public bool IsInitialized;

    public List<Upgrades> productionUpgrades;
    public Upgrades productionUpgradePrefab;
    public UnityEngine.UI.ScrollRect productionUpgradesScroll;
    public Transform productionUpgradesPanel;
    public List<BigDouble> productionUpgradeBaseCost;
    public List<BigDouble> productionUpgradeCostMult;
    public List<BigDouble> productionUpgradeBasePower;
    public List<BigDouble> productionUpgradeUnlock;

    public void Init()
    {
        // When the count is 0, only the first item and its level entry are made, so a new save
        // starts with one of each.
        int i = Controller.instance.data.productionUpgradeCount;

        productionUpgradeBaseCost = new List<BigDouble>();
        productionUpgradeCostMult = new List<BigDouble>();
        productionUpgradeBasePower = new List<BigDouble>();
        productionUpgradeUnlock = new List<BigDouble>();

        //New Upgrade if the list is empty
        if (i == 0)
        {
            NewUpgrade(0);
            Controller.instance.data.productionUpgradeLevel.Add(0);
        }
        //New Upgrade for every one already bought
        else
        for (int a = 0; a < i; a++)
        {
            NewUpgrade(a);
        }

        //Resets the scrolling panel position
        productionUpgradesScroll.normalizedPosition = new Vector2(0, 0);

        IsInitialized = true;
    }

    //Creates a new upgrade depending on the ID, hidden until its unlock
    public void NewUpgrade(int ID)
    {
        Upgrades newUpgrade = Instantiate(productionUpgradePrefab, productionUpgradesPanel);
        newUpgrade.UpgradeID = ID;
        newUpgrade.gameObject.SetActive(false);
        productionUpgrades.Add(newUpgrade);
        productionUpgradeBaseCost.Add(GetBaseCost(ID));
        productionUpgradeCostMult.Add(GetCostMult(ID));
        productionUpgradeBasePower.Add(GetBasePower(ID));
        productionUpgradeUnlock.Add(GetUnlock(ID));
    }

    void Update()
    {
        // The bound is read on each pass, so an upgrade appended below is checked in the same
        // frame. With 1e4 Cazzate a new save reveals IDs 0, 1 and 2 (unlocks 50, 300, 1800) and
        // stops at ID 3, whose unlock is 10800, which leaves four items. Once shown, an item is
        // never hidden again here.
        for (int a = 0; a < productionUpgrades.Count; a++)
        {
            //If the unlock condition is met, appears
            if (!productionUpgrades[a].gameObject.activeSelf)
                productionUpgrades[a].gameObject.SetActive(Controller.instance.data.Cazzate >= productionUpgradeUnlock[a]);

            //Automatically add new upgrades
            if (a == productionUpgrades.Count - 1 && productionUpgrades[a].gameObject.activeSelf)
            {
                NewUpgrade(productionUpgrades.Count);
                Controller.instance.data.productionUpgradeLevel.Add(0);
                Controller.instance.data.productionUpgradeCount++;
            }

            UpdateUI(a);
        }
    }

    //Reads the list and updates the UI for every upgrade
    public void UpdateUI(int ID = -1)
    {
        if (ID == -1)
        {
            for (int a = 0; a < productionUpgrades.Count; a++)
            {
                UpdateUI(a);
            }
            return;
        }
        productionUpgrades[ID].LevelText.text = Controller.instance.data.productionUpgradeLevel[ID].ToString();

        if (!(Controller.instance.BuyMax.isOn))
        {
            productionUpgrades[ID].CostText.text = "Cost:" + Methods.NotationMethod(UpgradeCost(ID), "F0") + " Cazzate";
            // This is the base power of one level, without the boosts that PerSecond applies.
            productionUpgrades[ID].NameText.text = "Production +" + Methods.NotationMethod(GetBasePower(ID), "F0") + " /s";
        }
        else
        {
            BigDouble d = MaxCount(ID);
            productionUpgrades[ID].CostText.text = "Cost:" + Methods.NotationMethod(MaxCost(ID, d), "F0") + " Cazzate";
            productionUpgrades[ID].NameText.text = string.Format("Buy {0:F0}", d);
        }
    }

    /// <summary>
    /// Price of the next single level is base x mult^level. For ID 0 that is 100 at level 0 and 105
    /// at level 1.
    /// </summary>
    public BigDouble UpgradeCost(int UpgradeID) => productionUpgradeBaseCost[UpgradeID] * BigDouble.Pow(productionUpgradeCostMult[UpgradeID], Controller.instance.data.productionUpgradeLevel[UpgradeID]);

    //Compra uno specifico upgrade; da qui la produzione offline è attiva
    public void Buy(int UpgradeID)
    {
        if (Controller.instance.data.Cazzate >= UpgradeCost(UpgradeID))
        {
            Controller.instance.data.Cazzate -= UpgradeCost(UpgradeID);
            Controller.instance.data.productionUpgradeLevel[UpgradeID]++;
            Controller.instance.data.OfflineCheck = true;
        }
    }

    public void BuyMax(int UpgradeID)
    {
        BigDouble d = MaxCount(UpgradeID);
        BigDouble y = MaxCost(UpgradeID, d);
        // d > 0 stops a Buy Max with nothing affordable from charging zero and setting
        // OfflineCheck.
        if (Controller.instance.data.Cazzate >= y && d > 0)
        {
            Controller.instance.data.Cazzate -= y;
            Controller.instance.data.productionUpgradeLevel[UpgradeID] += (int)d;
            Controller.instance.data.OfflineCheck = true;
        }
    }

    //Buy max, come in ClickManager
    private BigDouble MaxCount(int ID) => Methods.MaxCount(Controller.instance.data.Cazzate, productionUpgradeBaseCost[ID], productionUpgradeCostMult[ID], Controller.instance.data.productionUpgradeLevel[ID]);

    private BigDouble MaxCost(int ID, BigDouble d) => Methods.MaxCost(productionUpgradeBaseCost[ID], productionUpgradeCostMult[ID], Controller.instance.data.productionUpgradeLevel[ID], d);

    //Produzione al secondo
    public BigDouble PerSecond()
    {
        BigDouble perSecond = 0;

        // Each index of the level list also reads productionUpgradeBasePower, so that list must be
        // at least as long.
        for (int a = 0; a < Controller.instance.data.productionUpgradeLevel.Count; a++)
        {
            perSecond += productionUpgradeBasePower[a] * Controller.instance.data.productionUpgradeLevel[a];
        }

        //Prestige, upgrade Production del prestigio e Rebirth
        perSecond *= UpgradeManager.instance.PrestigeManager.BoostValue();
        // Example: one level of ID 0 gives 5. With 144 Pistacchi and one Boost level the prestige
        // boost is 3.66. One Production prestige level gives 1.5, and a rebirth boost of 1 changes
        // nothing, so 5 x 3.66 x 1.5 = 27.45.
        perSecond *= BigDouble.Pow(1.5, Controller.instance.data.prestigeUpgradeLevel[(int)Constants.ePrestigeBoost.Production]);
        perSecond *= UpgradeManager.instance.RebirthManager.BoostValue();

        return perSecond;
    }

    /// <summary>
    /// Base costs grow sixfold per ID: 100, 600, 3600, 21600.
    /// </summary>
    private BigDouble GetBaseCost(int ID) => 100 * Math.Pow(6, ID);

    private BigDouble GetCostMult(int ID) => 1.05 + 0.02 * ID;

    /// <summary>
    /// Power is base cost over 20 x 1.2^ID: 5 for ID 0 and 25 for ID 1 (600 / 24), so later
    /// upgrades return less per Cazzata spent.
    /// </summary>
    private BigDouble GetBasePower(int ID) => GetBaseCost(ID) / (20 * Math.Pow(1.2, ID));

    /// <summary>
    /// Unlock is half the base cost, floored: 50, 300, 1800 and 10800.
    /// </summary>
    private BigDouble GetUnlock(int ID) => BigDouble.Floor((GetBaseCost(ID)) / 2);
}
