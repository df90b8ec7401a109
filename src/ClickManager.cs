using System.Collections.Generic;
using BreakInfinity;
using UnityEngine;
using System;
using TMPro;


    public class ClickManager : MonoBehaviour
    {
        public bool IsInitialized; //Fa partire il caricamento dopo il caricamento del salvataggio

        public List<Upgrades> clickUpgrades;
        public Upgrades clickUpgradePrefab;
        public UnityEngine.UI.ScrollRect clickUpgradesScroll;
        public Transform clickUpgradesPanel;
        public List<BigDouble> clickUpgradeBaseCost;
        public List<BigDouble> clickUpgradeCostMult;
        public List<BigDouble> clickUpgradeBasePower;
        public List<BigDouble> clickUpgradeUnlock; 

        public void Init()
        {
            // The else branch expects clickUpgradeLevel to already hold at least this many
            // entries, one per upgrade.
            int i = Controller.instance.data.clickUpgradeCount;

            clickUpgradeBaseCost = new List<BigDouble>();
            clickUpgradeCostMult = new List<BigDouble>();
            clickUpgradeBasePower = new List<BigDouble>();
            clickUpgradeUnlock = new List<BigDouble>();

            //New Upgrade if the list is empty
            if (i == 0)
            {
                NewUpgrade(0);
                // The level list grows with the upgrade list so both stay index-aligned.
                Controller.instance.data.clickUpgradeLevel.Add(0);
            }
            //New Upgrade for every one already bought
            else
            for (int a = 0; a < i;  a++)
            {
                NewUpgrade(a);
            }

            //Resets the scrolling panel position
            clickUpgradesScroll.normalizedPosition = new Vector2 (0, 0);

            IsInitialized = true;
        }

        //Creates a new upgrade depending on the ID
        public void NewUpgrade(int ID)
        {
            Upgrades newUpgrade = Instantiate(clickUpgradePrefab, clickUpgradesPanel);
            newUpgrade.UpgradeID = ID;
            // Upgrades start hidden and Update reveals them when their unlock threshold is met.
            newUpgrade.gameObject.SetActive(false);
            clickUpgrades.Add(newUpgrade);
            clickUpgradeBaseCost.Add(GetBaseCost(ID));
            clickUpgradeCostMult.Add(GetCostMult(ID));
            clickUpgradeBasePower.Add(GetBasePower(ID));
            clickUpgradeUnlock.Add(GetUnlock(ID));
        }

        // Update is called once per frame
        void Update()
        {
            for(int a = 0; a < clickUpgrades.Count; a++)
            {
                //If the unlock condition is met, appears
                if (!clickUpgrades[a].gameObject.activeSelf)
                    clickUpgrades[a].gameObject.SetActive(Controller.instance.data.Cazzate >= clickUpgradeUnlock[a]);

                //Automatically add new upgrades
                if(a == clickUpgrades.Count-1 && clickUpgrades[a].gameObject.activeSelf)
                {
                    NewUpgrade(clickUpgrades.Count);
                    Controller.instance.data.clickUpgradeLevel.Add(0);
                    Controller.instance.data.clickUpgradeCount++;
                }

                UpdateUI(a);
            }
        }
    
        //Reads the list and updates the UI for every upgrade
        public void UpdateUI(int ID = -1)
        {
            //Updates every upgrade UI if no ID is specified
            if(ID == -1)
            {
                for (int a = 0; a < clickUpgrades.Count; a++)
                {
                    UpdateUI(a);
                }
                return;
            }
            //Updates level UI
            clickUpgrades[ID].LevelText.text = Controller.instance.data.clickUpgradeLevel[ID].ToString();

            //If buy max is disabled displays stuff normally
            if (!(Controller.instance.BuyMax.isOn))
            {
                    //Updates cost UI and name UI for one upgrade
                clickUpgrades[ID].CostText.text = "Cost:" + Methods.NotationMethod(UpgradeCost(ID), "F0") + " Cazzate";
                clickUpgrades[ID].NameText.text = "Click Power +" + Methods.NotationMethod(GetBasePower(ID), "F0");
            }
            //If buy max is enabled displays stuff relative to buy max
            else
            {
                BigDouble c, q ,r ,lv ,d;
                c = clickUpgradeBaseCost[ID];
                q = Controller.instance.data.Cazzate;
                r = clickUpgradeCostMult[ID];
                lv = Controller.instance.data.clickUpgradeLevel[ID];
                // Buy-max solves the geometric cost series for the largest affordable count.
                // Buying d levels from level lv costs c*r^lv*(r^d-1)/(r-1). With c=50, r=1.02,
                // lv=0 and q=1000, log base 1.02 of 1.4 is about 16.99, so d=16.
                d = BigDouble.Floor((BigDouble.Log(q * (r - 1) / (c * BigDouble.Pow(r,lv)) + 1, r)));
                // Total price of those d levels. In the example it is 50*(1.02^16-1)/0.02, about
                // 932.
                BigDouble y = c * (BigDouble.Pow(r, lv)*(BigDouble.Pow(r,d) - 1)/(r-1));
                clickUpgrades[ID].CostText.text = "Cost:" + Methods.NotationMethod(y, "F0") + " Cazzate";
                clickUpgrades[ID].NameText.text = string.Format("Buy {0:F0}", d);
            }
        }

        //Costo ricorsivo di uno specifico upgrade nella lista degli upgrade
        public BigDouble UpgradeCost(int UpgradeID) => clickUpgradeBaseCost[UpgradeID] * BigDouble.Pow(clickUpgradeCostMult[UpgradeID], Controller.instance.data.clickUpgradeLevel[UpgradeID]);
    
        //Compra dalla lista del manager uno specifico upgrade
        public void Buy(int UpgradeID)
        {
            // A purchase happens only if the full price is affordable, otherwise nothing changes.
            if (Controller.instance.data.Cazzate >= UpgradeCost(UpgradeID)) {
               Controller.instance.data.Cazzate -= UpgradeCost(UpgradeID);
               Controller.instance.data.clickUpgradeLevel[UpgradeID]++;
            }
        }

        //Compra tutti gli upgrades orizontalmente
        public void BuyAll() 
        {
            //Compra top down
            for(int a = clickUpgrades.Count - 1; a >= 0; a--)
            {
                Buy(a);
            }
        }

        //Compra il massimo degli upgrade orizontalmente
        public void BuyMax (int UpgradeID)
        {
            BigDouble c, q, r, lv, d;
            c = clickUpgradeBaseCost[UpgradeID];
            q = Controller.instance.data.Cazzate;
            r = clickUpgradeCostMult[UpgradeID];
            lv = Controller.instance.data.clickUpgradeLevel[UpgradeID];
            // Same geometric-series solve as the buy-max display in UpdateUI, so the shown count
            // and the bought count agree.
            d = BigDouble.Floor((BigDouble.Log(q * (r - 1) / (c * BigDouble.Pow(r, lv)) + 1, r)));
            BigDouble y = c * (BigDouble.Pow(r, lv) * (BigDouble.Pow(r, d) - 1) / (r - 1));
            if (Controller.instance.data.Cazzate >= y)
            {
                Controller.instance.data.Cazzate -= y;
                // d is floored, so the cast to int drops no fraction.
                Controller.instance.data.clickUpgradeLevel[UpgradeID] += (int)d;
            }
        }

        //Manages the click power
        public BigDouble ClickPower()
        {
            BigDouble clickPower = 1; //Base click power

            //Adds to the total clickpower
            for (int a = 0; a < Controller.instance.data.clickUpgradeLevel.Count; a++)
            {
                // This loops over the level count but indexes clickUpgradeBasePower, so both lists
                // must be the same length.
                clickPower += UpgradeManager.instance.ClickManager.clickUpgradeBasePower[a] * Controller.instance.data.clickUpgradeLevel[a];
            }

            //Prestige
            clickPower *= UpgradeManager.instance.PrestigeManager.BoostValue();
            // This flat bonus is added after the prestige multiplier but before the rebirth
            // multiplier, so only rebirth scales it.
            clickPower += BigDouble.Pow(1.5, Controller.instance.data.prestigeUpgradeLevel[(int)Constants.ePrestigeBoost.Click]);

            //Rebirth
            clickPower *= UpgradeManager.instance.RebirthManager.BoostValue();

            return clickPower;
        }
        //Costo base
        private BigDouble GetBaseCost(int ID) => 50 * Math.Pow(4.3, ID);

        //Costo Moltiplicatore
        private BigDouble GetCostMult(int ID) => 1.02 + 0.02 * ID;

        //Power base
        private BigDouble GetBasePower(int ID) => GetBaseCost(ID) / (3*Math.Pow(1.2,ID));

        //Unlock tramite costo
        private BigDouble GetUnlock(int ID) => BigDouble.Floor((GetBaseCost(ID)) / 2);
    }
