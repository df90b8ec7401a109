/*
 * When the save's OfflineCheck flag is set, credits production earned while the game was closed
 * and shows a popup with the time away and the gain. Controller.Start calls it after the upgrade
 * managers are created, so PerSecond can be read. ClosePopup only hides the popup.
 */
using BreakInfinity;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OfflineManager : MonoBehaviour
{
    public GameObject offlinePopup;

    public TMP_Text timeAwayText;

    public TMP_Text GainzText;

    public void LoadOfflineProduction()
    {
        //if Player has at least 1 upgrade
        if (Controller.instance.data.OfflineCheck)
        {
                //Offline production
                DateTime oldTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("OfflineTime")));

                DateTime newTime = DateTime.Now;

                TimeSpan timeSpan = newTime.Subtract(oldTime);

                float diff = (float)timeSpan.TotalSeconds;

                // Prints days, hours, minutes and seconds.
                timeAwayText.text = String.Format("You were away for:\n{0:dd\\:hh\\:mm\\:ss}", timeSpan);

                // Pays a tenth of the online rate: one hour away gives diff 3600, so the gain is
                // PerSecond times 360.
                BigDouble gainz = UpgradeManager.instance.ProductionManager.PerSecond() * (diff/10);

                GainzText.text = "You earned:\n" + Methods.NotationMethod(gainz,"F2") + " Cazzate";
                //Passive way
                Controller.instance.data.Cazzate += gainz;

                //Popup di claim per la produzione Offline
                offlinePopup.gameObject.SetActive(true);
        }
    }
    public void ClosePopup()
    {
        offlinePopup.gameObject.SetActive(false);
    }
}
