using UnityEngine;


/// <summary>
/// Holds shared string keys and the prestige boost kinds as constants.
/// </summary>
public class Constants : MonoBehaviour
{
    //tutte le costanti stringa
    public const string CLICK = "click";
    public const string PRODUCTION = "production";
    public const string PRESTIGE = "prestige";
    public const string REBIRTH = "rebirth";

    //tutti gli enum degli upgrade
    public enum ePrestigeBoost { Boost, Click, Production }
}
