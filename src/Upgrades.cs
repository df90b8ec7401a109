using TMPro;
using UnityEngine;

public class Upgrades : MonoBehaviour
{
    public int UpgradeID;
    public string UpgradeType; //Constants.CLICK, PRODUCTION, PRESTIGE o REBIRTH

    public TMP_Text LevelText;
    public TMP_Text CostText;
    public TMP_Text NameText;

    //Bottone dell'upgrade: compra il massimo se Buy Max è attivo, altrimenti uno
    public void BuyUpgrade()
    {
        if (Controller.instance.BuyMax.isOn)
            UpgradeManager.instance.BuyMaxUpgrade(UpgradeType, UpgradeID);
        else
            UpgradeManager.instance.BuyUpgrade(UpgradeType, UpgradeID);
    }
}
