/*
 * Keeps the prestige upgrades, bought with Pistacchi, and the prestige step. Init makes one
 * always-visible item per prestige upgrade, and each Update redraws every item from
 * Controller.instance.data, pricing one level or, with Buy Max on, the count from Methods.MaxCount
 * and its total cost. Prestige adds PistacchiToGet and then resets the run through NewRun, which
 * RebirthManager also calls.
 */
using System.Collections.Generic;
using BreakInfinity;
using UnityEngine;
using System;

public class PrestigeManager : MonoBehaviour
{
    public List<Upgrades> prestigeUpgrades;
    public Upgrades prestigeUpgradePrefab;
    public Transform prestigeUpgradesPanel;

    //Un upgrade per ogni Constants.ePrestigeBoost, sempre visibile
    public void Init()
    {
        // Appends without clearing prestigeUpgrades, so a second call would add a second set of
        // items. Update indexes prestigeUpgradeLevel by each item's position, so that list must
        // hold at least prestigeUpgradeCount entries.
        for (int a = 0; a < Controller.instance.data.prestigeUpgradeCount; a++)
        {
            Upgrades newUpgrade = Instantiate(prestigeUpgradePrefab, prestigeUpgradesPanel);
            newUpgrade.UpgradeID = a;
            prestigeUpgrades.Add(newUpgrade);
        }
    }

    void Update()
    {
        bool buyMax = Controller.instance.BuyMax.isOn;
        for (int a = 0; a < prestigeUpgrades.Count; a++)
        {
            BigDouble d = buyMax ? MaxCount(a) : 1;
            prestigeUpgrades[a].LevelText.text = Controller.instance.data.prestigeUpgradeLevel[a].ToString();
            prestigeUpgrades[a].CostText.text = "Cost:" + Methods.NotationMethod(MaxCost(a, d), "F0") + " Pistacchi";
            prestigeUpgrades[a].NameText.text = buyMax ? string.Format("Buy {0:F0}", d) : ((Constants.ePrestigeBoost)a).ToString();
        }
    }

    public void Buy(int UpgradeID) => Buy(UpgradeID, 1);

    public void BuyMax(int UpgradeID) => Buy(UpgradeID, MaxCount(UpgradeID));

    //Compra d livelli se il prezzo totale è pagabile
    private void Buy(int ID, BigDouble d)
    {
        BigDouble cost = MaxCost(ID, d);
        // d > 0 turns away a Buy Max of zero levels, and the cast to int drops any fraction of d.
        if (d > 0 && Controller.instance.data.Pistacchi >= cost)
        {
            Controller.instance.data.Pistacchi -= cost;
            Controller.instance.data.prestigeUpgradeLevel[ID] += (int)d;
        }
    }

    private BigDouble MaxCount(int ID) => Methods.MaxCount(Controller.instance.data.Pistacchi, GetBaseCost(ID), GetCostMult(ID), Controller.instance.data.prestigeUpgradeLevel[ID]);

    private BigDouble MaxCost(int ID, BigDouble d) => Methods.MaxCost(GetBaseCost(ID), GetCostMult(ID), Controller.instance.data.prestigeUpgradeLevel[ID], d);

    //Moltiplicatore del prestigio: cresce con i Pistacchi e con l'upgrade Boost
    public BigDouble BoostValue() => (1 + Controller.instance.data.Pistacchi / 100) * BigDouble.Pow(1.5, Controller.instance.data.prestigeUpgradeLevel[(int)Constants.ePrestigeBoost.Boost]);

    //Bottone del prestigio
    public void Prestige()
    {
        Controller.instance.data.Pistacchi += Controller.instance.PistacchiToGet();
        NewRun();
    }

    //Nuova run: Cazzate, massimo e livelli di click e produzione a 0, lunghezze delle liste tenute
    public void NewRun()
    {
        // Pistacchi, prestige levels and list lengths are left alone, so upgrade items already
        // made stay on screen at level 0.
        Data data = Controller.instance.data;
        data.Cazzate = 0;
        data.maxCazzate = 0;
        for (int a = 0; a < data.clickUpgradeLevel.Count; a++)
        {
            data.clickUpgradeLevel[a] = 0;
        }
        for (int a = 0; a < data.productionUpgradeLevel.Count; a++)
        {
            data.productionUpgradeLevel[a] = 0;
        }
    }

    /// <summary>
    /// Level costs start at 2^ID. In the tests, one level each of IDs 0, 1 and 2 costs 1 + 2 + 4 =
    /// 7, which takes 151 Pistacchi to 144 and the boost to (1 + 144/100) x 1.5 = 3.66.
    /// </summary>
    private BigDouble GetBaseCost(int ID) => Math.Pow(2, ID);

    private BigDouble GetCostMult(int ID) => 1.5 + 0.25 * ID;
}
