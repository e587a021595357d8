/*
 * Builds the weapon-points screen for the beast tests by hand. OpenWeaponPoints registers
 * BuildWeaponPointsScene as the "WeaponPoints" scene and adds the counter, display panel, award
 * animation and button handler to the boot's WeaponPointsSystem object if they are absent. It then
 * presses the button and runs the engine until that scene is active. When the scene loads,
 * BuildWeaponPointsScene builds a three-node chain from the Names and Types arrays. Node and Label
 * let tests find a node by its GameObject name and read its label text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Scene and prefab building for the beast tests: the "WeaponPoints" scene (the beast tree), the parts the
// WeaponPointsSystem prefab holds, built from the game's classes.
public static class BeastFixtures
{
    // The tree the scene holds: Pidgicle (tier 0) → Flamer (tier 1) → Dr.Spore (tier 2).
    static readonly string[] Names = { "Pidgicle", "Flamer", "Dr.Spore" };
    /// <summary>
    /// Types pairs with Names by index, so node i gets the name Names[i] and the ID Types[i]; the
    /// loop below indexes Types by the count of Names, so both arrays must keep the same length and
    /// order.
    /// </summary>
    static readonly BeastType[] Types = { BeastType.TUTORIAL, BeastType.RAGE, BeastType.DOCTOR };

    // Registers the scenes and completes the boot's WeaponPointsSystem with the counter and the award animation
    // its prefab holds, then taps the counter, which loads the beast tree.
    public static void OpenWeaponPoints()
    {
        MenuFixtures.RegisterScenes("Main Menu");
        EngineHost.RegisterScene("WeaponPoints", BuildWeaponPointsScene);
        GameObject system = WeaponPointsSystem.Instance.gameObject;
        WeaponPointsSystemRenderer counter = system.GetComponent<WeaponPointsSystemRenderer>();
        // The parts are added only when the counter is missing, so a second call on the same boot
        // reuses them and goes straight to pressing the button.
        if (counter == null)
        {
            counter = (WeaponPointsSystemRenderer)MenuFixtures.Add(system, typeof(WeaponPointsSystemRenderer));
            Child(system, "Display Panel").AddComponent<WeaponPointsDisplayPanelController>();
            WeaponPointsAwardAnimation award = (WeaponPointsAwardAnimation)MenuFixtures.Add(system, typeof(WeaponPointsAwardAnimation));
            award.weaponPointsSystemRenderer = counter;
            system.AddComponent<WeaponPointsSystemButtonHandler>();
        }
        system.GetComponent<WeaponPointsSystemButtonHandler>().OnPress();
        // RunUntil gets three seconds of engine time; if "WeaponPoints" never becomes active this
        // throws, so a test stops here rather than failing later on a missing node.
        if (!EngineHost.RunUntil(() => EngineHost.ActiveScene == "WeaponPoints", 3f))
        {
            throw new InvalidOperationException("the WeaponPoints scene did not load");
        }
        // One more step of MenuFixtures.Dt gives the newly active scene a frame before callers
        // look up nodes or read labels.
        EngineHost.Step(MenuFixtures.Dt);
    }

    public static WeaponPointNode Node(string name)
    {
        // The name is the node's entry in Names; GameObject.Find returns null for an unknown name,
        // and GetComponent then throws.
        return GameObject.Find(name).GetComponent<WeaponPointNode>();
    }

    public static string Label(WeaponPointNode node)
    {
        return node.GetComponentInChildren<Text>().text;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the child's local position, rotation and scale as created instead of
        // adjusting them to hold a world placement.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static void BuildWeaponPointsScene()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        GameObject tree = new GameObject("Beast Tree", typeof(RectTransform));
        // The tree stays inactive while its components and fields are filled; Unity defers Awake
        // and OnEnable on an inactive object, so they run at SetActive(true), after the node data
        // is in place.
        tree.SetActive(false);
        GameObject root = Child(tree, "Nodes");
        root.AddComponent<WeaponPointNodeRoot>();
        NodeData[] data = new NodeData[Names.Length];
        WeaponPointNode parent = null;
        for (int i = 0; i < Names.Length; i++)
        {
            GameObject go = Child(root, Names[i]);
            go.AddComponent<Animator>();
            Child(go, "Label").AddComponent<Text>();
            MenuFixtures.Add(go, typeof(WeaponPointNodeRenderer));
            WeaponPointNode node = go.AddComponent<WeaponPointNode>();
            node.ID = Types[i];
            // Each node's parent is the one built before it: Pidgicle has none, Flamer sits under
            // Pidgicle and Dr.Spore under Flamer.
            node.ParentNode = parent;
            node.UserData = new WeaponPointUserData();
            parent = node;
            data[i] = new NodeData();
            data[i].ID = Types[i];
            data[i].ConfigData = new WeaponPointConfigData();
            data[i].ConfigData.Name = Names[i];
            // The tier is the loop index, so Pidgicle, Flamer and Dr.Spore get tiers 0, 1 and 2.
            data[i].ConfigData.Tier = i;
            data[i].ConfigData.ID = Types[i];
            data[i].RenderData = new WeaponPointsRenderData();
        }
        tree.AddComponent<RayCastManager>();
        tree.AddComponent<ScrollController>();
        tree.AddComponent<WeaponPointsCameraController>();
        MenuFixtures.Add(tree, typeof(WeaponPointCanvasController), typeof(WeaponPointInfoPopup));
        MenuFixtures.Add(tree, typeof(WeaponPointsNodeCollectionRenderer));
        WeaponPointsNodesDecorator decorator = tree.AddComponent<WeaponPointsNodesDecorator>();
        decorator.NodeSpriteData = new[] { new WeaponPointsNodeSpriteData(), new WeaponPointsNodeSpriteData(), new WeaponPointsNodeSpriteData(), new WeaponPointsNodeSpriteData() };
        decorator.NodeData = data;
        tree.AddComponent<WeaponPointsProgressDecorator>();
        tree.AddComponent<WeaponPointsNodeCollectionController>();
        tree.SetActive(true);
    }
}
