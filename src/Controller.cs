using BreakInfinity;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{
    public static Controller instance;

    public Data data;

    //Oggetto Settings
    public Settings settings;

    //Manager Cazzate e Production
    public TMP_Text CazzateText;
    public TMP_Text ProductionText;
    public TMP_Text cazzateClickPowerText;

    //Manager Prestigio
    public TMP_Text PistacchiText;
    public TMP_Text PistacchiBoostText;
    public TMP_Text PistacchiToGetText;
    
    public TMP_Text AnacardiText;
    public TMP_Text AnacardiBoostText;
    public TMP_Text AnacardiToGetText;

    //Buy Max toggle
    public UnityEngine.UI.Toggle BuyMax;


    //Offline manager
    public OfflineManager OfflineManager;

    private void Awake()
    {
        // Single shared instance that other scripts reach through Controller.instance.
        instance = this;
    }

    public BigDouble PistacchiToGet()
    {
        // Prestige reward is 150*sqrt(maxCazzate/1e16)+1. At 0 it gives 1, and at 1e16 it gives
        // 151.
        return 150 * BigDouble.Sqrt(data.maxCazzate / 1e16) + 1;
    }

    public BigDouble AnacardiToGet()
    {
        // Same shape for rebirth: at maxPistacchi 1e10 it gives 151.
        return 150 * BigDouble.Sqrt(data.maxPistacchi / 1e10) + 1;
    }

    // Start is called before the first frame update
    public void Start()
    {
        //Limite Framerate
        Application.targetFrameRate = 60;

        //Carica il Player
        SaveSystem.LoadPlayer(ref data);

        //Crea le liste degli upgrade
        UpgradeManager.instance.StartUpgradeManager();

        //Produzione offline
        OfflineManager.LoadOfflineProduction();

        //Imposta la notazione
        Methods.NotationSettings = data.notationType;

        //Avvia le impostazioni
        settings.StartSettings();

    }

    public void Update()
    {
        //Aspetta che l'upgrade manager venga inizializzato (Carica il game)
        if (UpgradeManager.instance.IsInitialized())
        {
            //Aggiorna le scritte nelle UI
            CazzateText.text = Methods.NotationMethod(data.Cazzate, "F2") + " Cazzate";
            cazzateClickPowerText.text = "+" + Methods.NotationMethod(UpgradeManager.instance.ClickManager.ClickPower(), "F2") + " Cazzate";

            PistacchiText.text = Methods.NotationMethod(data.Pistacchi, "F2") + " Pistacchi";
            PistacchiToGetText.text = "Prestige!\n +"+Methods.NotationMethod(PistacchiToGet(), "F2") + " Pistacchi";
            PistacchiBoostText.text = Methods.NotationMethod(UpgradeManager.instance.PrestigeManager.BoostValue(), "F2") + "x";

            AnacardiText.text = Methods.NotationMethod(data.Anacardi, "F2") + " Anacardi";
            AnacardiToGetText.text = "Rebirth!\n +"+ Methods.NotationMethod(AnacardiToGet(), "F2") + " Anacardi";
            AnacardiBoostText.text = Methods.NotationMethod(UpgradeManager.instance.RebirthManager.BoostValue(), "F2") + "x";

            ProductionText.text = Methods.NotationMethod(UpgradeManager.instance.ProductionManager.PerSecond(), "F2") + " /s";
 
            //Aggiunge cazzate in base alla produzione
            data.Cazzate += UpgradeManager.instance.ProductionManager.PerSecond() * Time.deltaTime;
            //Aggiorna il massimo storico
            if (data.Cazzate > data.maxCazzate) data.maxCazzate = data.Cazzate;

            if (data.Pistacchi > data.maxPistacchi) data.maxPistacchi = data.Pistacchi;

            //Save del player
            SaveSystem.SavePlayer(data);
        }
    }

    public void AddCazzate()
    {
        data.Cazzate += UpgradeManager.instance.ClickManager.ClickPower();
    }
}
