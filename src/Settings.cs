using TMPro;
using UnityEngine;

public class Settings : MonoBehaviour
{
    //Selettore della notazione (0 Scientific, 1 Engineering, 2 Letters, 3 Names)
    public TMP_Dropdown notationDropdown;

    public void StartSettings()
    {
        notationDropdown.value = Controller.instance.data.notationType;
    }

    //Chiamato dal selettore quando si sceglie una notazione
    public void ChangeNotation()
    {
        Controller.instance.data.notationType = notationDropdown.value;
        Methods.NotationSettings = notationDropdown.value;
    }

    //Bottone di reset
    public void FullReset()
    {
        Controller.instance.data.FullReset();
    }
}
