using System;
using UnityEngine;

public static class SaveSystem
{
    //Salva i dati e l'ora per la produzione offline
    public static void SavePlayer(Data data)
    {
        PlayerPrefs.SetString("Data", JsonUtility.ToJson(data));
        PlayerPrefs.SetString("OfflineTime", DateTime.Now.ToBinary().ToString());
    }

    //Carica i dati salvati, o una nuova partita se non ce ne sono
    public static void LoadPlayer(ref Data data)
    {
        data = PlayerPrefs.HasKey("Data") ? JsonUtility.FromJson<Data>(PlayerPrefs.GetString("Data")) : new Data();
    }
}
