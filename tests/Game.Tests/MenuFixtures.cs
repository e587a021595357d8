using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// Shared scene and prefab building for the menu, store and progression tests: the objects the game's scenes
// and its Resources prefabs ("Prefabs/UI/Panels/…", "Prefabs/UI/Popups/…") would hold, built from the game's classes.
public static class MenuFixtures
{
    public const float Dt = 1f / 30f;

    // Starts the game again on the profile the last boot used, as a new process would (the server keeps its data).
    // afterStart registers what the new process needs before its first frame.
    public static GameManager Reboot(Action afterStart = null)
    {
        return Start(Application.persistentDataPath, afterStart);
    }

    // A new install on this device: an empty profile, the server keeps its data.
    public static GameManager Reinstall(Action afterStart = null)
    {
        // A fresh random folder under the temp path makes each reinstall start from an empty
        // profile.
        return Start(Path.Combine(Path.GetTempPath(), "obrotra-tests", Path.GetRandomFileName()), afterStart);
    }

    static GameManager Start(string profile, Action afterStart)
    {
        // The simulated process restarts before the game starts on the profile, so no state from
        // the previous boot carries over.
        BootTests.NewProcess();
        GameHost.Start(profile);
        if (afterStart != null)
        {
            afterStart();
        }
        // Waits up to 120 seconds for the title screen and throws otherwise, so a hung boot fails
        // the test instead of stalling it.
        if (!EngineHost.RunUntil(GameHost.TitleScreenReady, 120f))
        {
            throw new InvalidOperationException("the title screen did not come up");
        }
        return GameManager.Instance;
    }

    // "Loading" holds the LoadingManager and the loading panel; the other scenes are empty.
    public static void RegisterScenes(params string[] names)
    {
        EngineHost.RegisterScene("Loading", BuildLoadingScene);
        foreach (string name in names)
        {
            // A foreach variable is a fresh variable on each pass, so each lambda keeps its own
            // scene name rather than the last one.
            EngineHost.RegisterScene(name, () => new GameObject(name + " root"));
        }
    }

    static void BuildLoadingScene()
    {
        GameObject canvas = new GameObject("Loading Canvas", typeof(RectTransform));
        // Components added to an inactive object get Awake only on activation, so the
        // LoadingManager wakes with the loading panel already in place.
        canvas.SetActive(false);
        Add(canvas, typeof(UILoadingPanel));
        canvas.AddComponent<LoadingManager>();
        canvas.SetActive(true);
    }

    // Registers a minimal popup prefab of the game's popup class under its Resources name.
    public static GameObject RegisterPopup(string name, Type popupType, params Type[] parts)
    {
        GameObject prefab = Prefab(name, popupType, parts);
        EngineHost.RegisterResource("Prefabs/UI/Popups/" + name, prefab);
        return prefab;
    }

    public static void RegisterPanel(string name, Type panelType, params Type[] parts)
    {
        EngineHost.RegisterResource("Prefabs/UI/Panels/" + name, Prefab(name, panelType, parts));
    }

    // A prefab with the main component, whose engine-typed fields (and the fields of the game types listed
    // in parts) are filled with children holding that component.
    public static GameObject Prefab(string name, Type main, params Type[] parts)
    {
        GameObject prefab = EngineHost.CreatePrefab(name);
        prefab.AddComponent<RectTransform>();
        Add(prefab, main, parts);
        return prefab;
    }

    // Adds a component after building the children its fields point at; its text fields are empty, as Unity's serialisation leaves them.
    public static Component Add(GameObject go, Type type, params Type[] parts)
    {
        // Values are gathered first because the children must be built, recursively, before the
        // component they belong to exists.
        Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type fieldType = field.FieldType;
            // Engine and TMPro component fields are always filled; game-typed ones only when
            // listed in parts, which is passed down so listed types are filled at any depth.
            bool engine = fieldType.Namespace != null && (fieldType.Namespace.StartsWith("UnityEngine") || fieldType.Namespace == "TMPro");
            bool wanted = Array.IndexOf(parts, fieldType) >= 0;
            if (fieldType == typeof(string))
            {
                values[field] = "";
            }
            else if (fieldType == typeof(GameObject))
            {
                values[field] = Child(go, field.Name);
            }
            else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract && (engine || wanted))
            {
                GameObject child = Child(go, field.Name);
                // A Transform cannot be added as a component, so the child's own transform is
                // used.
                values[field] = fieldType == typeof(Transform) ? child.transform : Add(child, fieldType, parts);
            }
        }
        Component component = go.AddComponent(type);
        foreach (KeyValuePair<FieldInfo, object> pair in values)
        {
            pair.Key.SetValue(component, pair.Value);
        }
        return component;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    // The gem wallet and store (Resources "HCSystem", a PrefabMonoSingleton) with the six packs and the monthly one,
    // and the popups the store opens.
    public static void RegisterStore()
    {
        GameObject system = EngineHost.CreatePrefab("HCSystem", typeof(HCSystem), typeof(HCSystemRenderer));
        HCDataSource source = system.AddComponent<HCDataSource>();
        List<HCShopItemConfigData> items = new List<HCShopItemConfigData>();
        // One shop item per enum value, all at the same price.
        foreach (HCShopItemType id in Enum.GetValues(typeof(HCShopItemType)))
        {
            HCShopItemConfigData item = new HCShopItemConfigData();
            item.ID = id;
            item.ItemName = id.ToString();
            item.Price = "$0.99";
            item.BonusPercent = "";
            item.AppsFlyerEventID = "";
            items.Add(item);
        }
        source.ShopItems = items.ToArray();
        EngineHost.RegisterResource("HCSystem", system);
        EngineHost.RegisterResource("Prefabs/HardCurrency/CurrencyWallet", EngineHost.CreatePrefab("CurrencyWallet", typeof(CurrencyWallet)));
        GameObject store = EngineHost.CreatePrefab("HardCurrencyStore");
        Add(store, typeof(HCStore), typeof(HCShopItemRenderer));
        EngineHost.RegisterResource("Prefabs/HardCurrency/HardCurrencyStore", store);
        RegisterPopup(PopUpNames.NOT_ENOUGH_GEMS, typeof(NotEnoughGemsPopUp), typeof(PopUpAnimation));
        RegisterPopup("Purchase Succeed Popup", typeof(PurchaseSucceed), typeof(PopUpAnimation));
        RegisterPopup("Soft loader Popup", typeof(UISoftLoader));
    }

    // The popup on screen, or null.
    public static PopUp OpenPopup()
    {
        PopUp popup = UnityEngine.Object.FindObjectOfType<PopUp>();
        // A popup whose object is not active in the hierarchy counts as closed.
        return popup != null && popup.gameObject.activeInHierarchy ? popup : null;
    }

    public static string OpenPopupName()
    {
        PopUp popup = OpenPopup();
        // The popup's name field is what tests compare with the name it was registered under.
        return popup == null ? null : popup.popup;
    }

    public static bool SaveExists(string key)
    {
        return File.Exists(Path.Combine(Application.persistentDataPath, key));
    }
}
