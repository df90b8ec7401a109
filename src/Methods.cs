using System.Collections.Generic;
using System.Linq;
using BreakInfinity;
using UnityEngine;
using UnityEngine.UI;

public class Methods : MonoBehaviour
{
    //Sistema di notazione tra  valori
    public static int NotationSettings;

    // Dizionario notazione nomi
    static Dictionary<BigDouble, string> prefixes = new Dictionary<BigDouble, string>
        {
            {3,"K"},
            {6,"M"},
            {9,"B"},
            {12,"T"},
            {15, "Qa"},
            {18,"Qi"},
            {21,"Sx"},
            {24,"Sp"},
            {27,"Oc"},
            {30,"No"},
            {33,"Dc"},
            {36,"Ud"},
            {39,"Dd"},
            {42,"Td"},
            {45, "Qad"},
            {48,"Qid"},
            {51,"Sxd"},
            {54,"Spd"},
            {57,"Ocd"},
            {60, "Nod"},
            {63,"Vg"},
            {66,"Uvg"},
        };

    public static void UpgradeCheck<T>(ref List<T> list, int length) where T : new()
    {
        try
        {
            //If the normal list is empty creates an empty n long list
            if (list.Count == 0)
            {
                list = new T[length].ToList();
            }
            //If the list has length less than the normal ones remaingin fill it back up
            while (list.Count < length)
            {
                list.Add(new T());
            }
        }
        catch
        {
            list = new T[length].ToList();
        }
    }

    //Buy max: quanti livelli d si pagano con q dal livello lv (costo c*r^lv), e il prezzo di quei d livelli
    public static BigDouble MaxCount(BigDouble q, BigDouble c, BigDouble r, BigDouble lv) => BigDouble.Floor(BigDouble.Log(q * (r - 1) / (c * BigDouble.Pow(r, lv)) + 1, r));

    public static BigDouble MaxCost(BigDouble c, BigDouble r, BigDouble lv, BigDouble d) => c * (BigDouble.Pow(r, lv) * (BigDouble.Pow(r, d) - 1) / (r - 1));

    //Notazioni sui numeri
    public static string NotationMethod(BigDouble x, string format)
    {
        // Values up to 1000 use the caller's format, and larger ones use the selected notation.
        if (x <= 1000)
        {
            return x.ToString(format);
        }

        switch (NotationSettings)
        {
            //Scientific Notation
            case 0:
                {
                    // The mantissa is scaled into the range 1 to 10, so 12345 becomes "1.23e4".
                    BigDouble exp = BigDouble.Floor(BigDouble.Log10(BigDouble.Abs(x)));
                    BigDouble man = x / BigDouble.Pow(10, exp);
                    return man.ToString("F2") + "e" + exp;
                }

            //Engineering Notation
            case 1:
                {
                    // The exponent is rounded down to a multiple of 3, so 123456 becomes
                    // "123.46e3".
                    BigDouble exp = 3 * BigDouble.Floor(BigDouble.Floor(BigDouble.Log10(x)) / 3);
                    return (x / BigDouble.Pow(10, exp)).ToString("F2") + "e" + exp;
                }

            //Isteroids Naming Scheme
            case 2:
                {
                    BigDouble exp = BigDouble.Floor(BigDouble.Log10(BigDouble.Abs(x)));
                    BigDouble denom = 3 * BigDouble.Floor(exp / 3);
                    // Each group of three digits maps to a letter starting at 'a'. For example,
                    // 1.5e3 becomes "1.50a" and 1.5e6 becomes "1.50b". The letter wraps after 26
                    // groups.
                    var c1 = ((char)(int)BigDouble.Floor(((denom.ToDouble() - 3) / 3) % 26 + 97)).ToString();
                    // From 1e81 up, a second leading letter is added.
                    if (denom.ToDouble() / 3 >= 27)
                    {
                        var c2 = ((char)(int)BigDouble.Floor(((denom.ToDouble() - 81) / 78) % 26 + 97)).ToString();
                        return (x / BigDouble.Pow(10, denom)).ToString("F2") + c2 + c1;
                    }
                    else
                    {
                        return (x / BigDouble.Pow(10, denom)).ToString("F2") + c1;
                    }
                }

            //Letter Notation
            case 3:
                {
                    BigDouble exp = BigDouble.Floor(BigDouble.Log10(x));
                    BigDouble denom = 3 * BigDouble.Floor(exp / 3);
                    BigDouble man = x / BigDouble.Pow(10, denom);
                    // From 1e60 the table is not used and e-notation is shown with an exponent
                    // that is a multiple of 3.
                    if (x >= 1e60)
                    {
                        return man.ToString("F2") + "e" + denom;
                    }
                    else
                    {
                        return man.ToString("F2") + prefixes[denom];
                    }
                }

            // An unknown notation setting produces an empty string.
            default:
                return "";
        }
    }
}
