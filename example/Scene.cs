// The engine's part for the console: the scene as the Unity scene holds it, built in code, and the typed
// lines turned into the UI's events, each followed by one frame of the player loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Scene
{
    // Builds the scene and runs its first frame, as Unity loads it.
    public static void Load()
    {
        MonoBehaviour.scene.Clear();
        var controller = Add<Controller>();
        var upgradeManager = Add<UpgradeManager>();
        controller.settings = Add<Settings>();
        controller.OfflineManager = Add<OfflineManager>();
        controller.OfflineManager.offlinePopup.SetActive(false);
        upgradeManager.ClickManager = Add<ClickManager>();
        upgradeManager.ClickManager.clickUpgradePrefab = Prefab(Constants.CLICK);
        upgradeManager.ProductionManager = Add<ProductionManager>();
        upgradeManager.ProductionManager.productionUpgradePrefab = Prefab(Constants.PRODUCTION);
        upgradeManager.PrestigeManager = Add<PrestigeManager>();
        upgradeManager.PrestigeManager.prestigeUpgradePrefab = Prefab(Constants.PRESTIGE);
        upgradeManager.RebirthManager = Add<RebirthManager>();
        upgradeManager.RebirthManager.rebirthUpgradePrefab = Prefab(Constants.REBIRTH);
        MonoBehaviour.Frame(0);
    }

    // A behaviour on its own object, with a new child object for each text, toggle, panel or popup that its
    // fields ask for, and empty lists, as the inspector and Unity's serializer leave them.
    static T Add<T>() where T : MonoBehaviour, new()
    {
        var behaviour = new GameObject().AddComponent<T>();
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            var type = field.FieldType;
            if (type.IsGenericType) field.SetValue(behaviour, Activator.CreateInstance(type));
            if (type == typeof(GameObject)) field.SetValue(behaviour, new GameObject());
            if (!type.IsSubclassOf(typeof(Component)) || type.IsSubclassOf(typeof(MonoBehaviour))) continue;
            var child = new GameObject().AddComponent(type);
            child.transform.parent = behaviour.transform;
            field.SetValue(behaviour, child);
        }
        return behaviour;
    }

    static Upgrades Prefab(string type)
    {
        var prefab = Add<Upgrades>();
        prefab.UpgradeType = type;
        return prefab;
    }

    // The upgrade items on screen; the prefabs have no parent.
    static IEnumerable<Upgrades> Items() => MonoBehaviour.scene.OfType<Upgrades>().Where(item => item.gameObject.activeSelf && item.transform.parent != null);

    // One line: one UI event, then one frame; false for a line it doesn't know, which runs no frame.
    public static bool Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var controller = Controller.instance;
        var upgradeManager = UpgradeManager.instance;
        float deltaTime = 0;
        switch (words.FirstOrDefault())
        {
            case "click": controller.AddCazzate(); break;
            case "buy" when words.Length == 3 && Items().FirstOrDefault(item => item.UpgradeType == words[1] && item.UpgradeID.ToString() == words[2]) is Upgrades item:
                item.BuyUpgrade();
                break;
            case "buyall": upgradeManager.ClickManager.BuyAll(); break;
            case "max": controller.BuyMax.isOn = !controller.BuyMax.isOn; break;
            case "prestige": upgradeManager.PrestigeManager.Prestige(); break;
            case "rebirth": upgradeManager.RebirthManager.Rebirth(); break;
            case "notation" when words.Length == 2 && int.TryParse(words[1], out int notation) && notation is >= 0 and <= 3:
                controller.settings.notationDropdown.value = notation;
                controller.settings.ChangeNotation();
                break;
            case "reset": controller.settings.FullReset(); break;
            case "close": controller.OfflineManager.ClosePopup(); break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out deltaTime) && deltaTime >= 0: break;
            default: return false;
        }
        MonoBehaviour.Frame(deltaTime);
        return true;
    }

    // What the screen shows: the Controller's texts, the upgrade items, and the offline popup while it is open.
    public static string Screen()
    {
        var controller = Controller.instance;
        var offline = controller.OfflineManager;
        var lines = new List<string> { string.Join(" | ", typeof(Controller).GetFields().Select(field => field.GetValue(controller)).OfType<TMP_Text>().Select(Show)) };
        lines.AddRange(Items().Select(item => $"{item.UpgradeType} {item.UpgradeID}: level {Show(item.LevelText)} | {Show(item.CostText)} | {Show(item.NameText)}"));
        if (offline.offlinePopup.activeSelf) lines.Add(Show(offline.timeAwayText) + " | " + Show(offline.GainzText) + " (close)");
        return string.Join(Environment.NewLine, lines);
    }

    static string Show(TMP_Text text) => text.text?.Replace('\n', ' ');
}
