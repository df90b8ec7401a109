/*
 * Keeps the rebirth upgrades, bought with Anacardi, and the rebirth step. Init makes one
 * always-visible item per rebirth upgrade, and Update redraws them each frame in the same way as
 * PrestigeManager. Rebirth adds AnacardiToGet and zeroes Pistacchi, maxPistacchi and the prestige
 * levels before running PrestigeManager.NewRun; Anacardi and rebirth levels survive. BoostValue
 * feeds ProductionManager.PerSecond.
 */
using System.Collections.Generic;
using BreakInfinity;
using UnityEngine;
using System;

public class RebirthManager : MonoBehaviour
{
    public List<Upgrades> rebirthUpgrades;
    public Upgrades rebirthUpgradePrefab;
    public Transform rebirthUpgradesPanel;

    //Tutti gli upgrade del rebirth, sempre visibili
    public void Init()
    {
        for (int a = 0; a < Controller.instance.data.rebirthUpgradeCount; a++)
        {
            Upgrades newUpgrade = Instantiate(rebirthUpgradePrefab, rebirthUpgradesPanel);
            newUpgrade.UpgradeID = a;
            rebirthUpgrades.Add(newUpgrade);
        }
    }

    void Update()
    {
        bool buyMax = Controller.instance.BuyMax.isOn;
        for (int a = 0; a < rebirthUpgrades.Count; a++)
        {
            BigDouble d = buyMax ? MaxCount(a) : 1;
            rebirthUpgrades[a].LevelText.text = Controller.instance.data.rebirthUpgradeLevel[a].ToString();
            rebirthUpgrades[a].CostText.text = "Cost:" + Methods.NotationMethod(MaxCost(a, d), "F0") + " Anacardi";
            rebirthUpgrades[a].NameText.text = buyMax ? string.Format("Buy {0:F0}", d) : "Rebirth Boost +" + Methods.NotationMethod(GetBasePower(a), "F2") + "x";
        }
    }

    public void Buy(int UpgradeID) => Buy(UpgradeID, 1);

    public void BuyMax(int UpgradeID) => Buy(UpgradeID, MaxCount(UpgradeID));

    //Compra d livelli se il prezzo totale è pagabile
    private void Buy(int ID, BigDouble d)
    {
        BigDouble cost = MaxCost(ID, d);
        // As in PrestigeManager, d > 0 refuses a Buy Max of zero levels.
        if (d > 0 && Controller.instance.data.Anacardi >= cost)
        {
            Controller.instance.data.Anacardi -= cost;
            Controller.instance.data.rebirthUpgradeLevel[ID] += (int)d;
        }
    }

    private BigDouble MaxCount(int ID) => Methods.MaxCount(Controller.instance.data.Anacardi, GetBaseCost(ID), GetCostMult(ID), Controller.instance.data.rebirthUpgradeLevel[ID]);

    private BigDouble MaxCost(int ID, BigDouble d) => Methods.MaxCost(GetBaseCost(ID), GetCostMult(ID), Controller.instance.data.rebirthUpgradeLevel[ID], d);

    //Moltiplicatore del rebirth: cresce con gli Anacardi e con i livelli degli upgrade
    public BigDouble BoostValue()
    {
        // Example: 151 Anacardi give 1 + 15.1 = 16.1. Buying one level of ID 3 for 2^3 = 8 leaves
        // 143 and adds 0.5 x 4 = 2, which gives 1 + 14.3 + 2 = 17.3. Levels add to this boost,
        // while prestige levels multiply theirs.
        BigDouble boost = 1 + Controller.instance.data.Anacardi / 10;
        for (int a = 0; a < Controller.instance.data.rebirthUpgradeLevel.Count; a++)
        {
            boost += GetBasePower(a) * Controller.instance.data.rebirthUpgradeLevel[a];
        }
        return boost;
    }

    //Bottone del rebirth: resetta anche il prestigio
    public void Rebirth()
    {
        Data data = Controller.instance.data;
        data.Anacardi += Controller.instance.AnacardiToGet();
        data.Pistacchi = 0;
        data.maxPistacchi = 0;
        for (int a = 0; a < data.prestigeUpgradeLevel.Count; a++)
        {
            data.prestigeUpgradeLevel[a] = 0;
        }
        // Runs after the prestige reset, so one Rebirth also zeroes Cazzate, maxCazzate and the
        // click and production levels.
        UpgradeManager.instance.PrestigeManager.NewRun();
    }

    private BigDouble GetBaseCost(int ID) => Math.Pow(2, ID);

    private BigDouble GetCostMult(int ID) => 1.5 + 0.25 * ID;

    private BigDouble GetBasePower(int ID) => 0.5 * (ID + 1);
}
