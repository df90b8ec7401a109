/*
 * Holds everything the game saves: the three currencies, the best totals reached in the current
 * run, one list of upgrade levels per upgrade tree with its count, and the chosen notation. It is
 * marked Serializable so the whole object can be written and read in one piece. The constructor
 * sets the counts first and then sizes each level list from them. FullReset zeroes the currencies
 * and every level in place, keeping list lengths, counts, maxima and notation.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using BreakInfinity;
using UnityEngine;


[Serializable]
public class Data
{
    public bool OfflineCheck; //Check per vedere se puoi giocare Offline

    public BigDouble Cazzate;
    public BigDouble Pistacchi;
    public BigDouble Anacardi;

    /// <summary>
    /// Controller.PistacchiToGet computes 150 * sqrt(maxCazzate / 1e16) + 1, so a peak of 1e18
    /// gives 150 * 10 + 1 = 1501.
    /// </summary>
    public BigDouble maxCazzate; //Massimo di Cazzate raggiunte (single prestige run)
    /// <summary>
    /// AnacardiToGet uses the same formula with 1e10 as the divisor.
    /// </summary>
    public BigDouble maxPistacchi; //Massimo di Pistacchi raggiunti (single rebirth run)

    public List<int> clickUpgradeLevel;
    public List<int> productionUpgradeLevel;
    public List<int> prestigeUpgradeLevel;
    public List<int> rebirthUpgradeLevel;

    /// <summary>
    /// ClickManager.Update increases this each time it appends a zero to clickUpgradeLevel.
    /// </summary>
    public int clickUpgradeCount;
    public int productionUpgradeCount;
    public int prestigeUpgradeCount;
    public int rebirthUpgradeCount;

    public int notationType;

    public Data()
    {
        //Checkpoints della partita e notazione

        Cazzate = 0;
        Pistacchi = 0;
        Anacardi = 0;
        notationType = 0;


        // The counts must be set before the lists below, since each list is sized from its count,
        // e.g. five zero click levels.
        clickUpgradeCount = 5;
        productionUpgradeCount = 1;
        prestigeUpgradeCount = 3;
        rebirthUpgradeCount = 4;

        //0,0,0... #CountValue times
        clickUpgradeLevel = new int[clickUpgradeCount].ToList();
        productionUpgradeLevel = new int[productionUpgradeCount].ToList();
        prestigeUpgradeLevel = new int[prestigeUpgradeCount].ToList();
        rebirthUpgradeLevel = new int[rebirthUpgradeCount].ToList();
    }

    /// <summary>
    /// Levels are zeroed rather than cleared, so later indexing by upgrade ID stays in range.
    /// </summary>
    public void FullReset()
    {
        //checkpoints
        OfflineCheck = false;

        Cazzate = 0;
        Pistacchi = 0;
        Anacardi = 0;

        //upgrade level
        for (int c = 0;  c < clickUpgradeLevel.Count; c++)
        {
            clickUpgradeLevel[c] = 0;
        }
        for (int c = 0; c < productionUpgradeLevel.Count; c++)
        {
            productionUpgradeLevel[c] = 0;
        }
        for (int c = 0; c < prestigeUpgradeLevel.Count; c++)
        {
            prestigeUpgradeLevel[c] = 0;
        }
        for (int c = 0; c < rebirthUpgradeLevel.Count; c++)
        {
            rebirthUpgradeLevel[c] = 0;
        }
    }
}
