/*
 * A node in the beast unlock tree. Points from WeaponPointsSystem are spent on it until it reaches
 * its tier's total, and then it unlocks. Each node finds the shared WeaponPointNodeRoot on Awake,
 * and Init must supply ConfigData before GetTotalPoints or AwardPoint is used. Spending a point
 * invalidates the root so that every node can refresh. It also plays the award animation, and a
 * full node unlocks after a one-second delay that shows the reveal and saves progress locally and
 * online.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointNode : MonoBehaviour
{
    public WeaponPointNodeRoot Root;
    public BeastType ID;
    public WeaponPointNode ParentNode;
    public WeaponPointNodeRenderer weaponPointRenderer;
    public WeaponPointUserData UserData;
    [HideInInspector]
    public WeaponPointConfigData ConfigData;
    public bool IsActiveNode
    {
        get
        {
            // A node can take points only when its parent is full and the node itself is not. For
            // example, a parent at 3/3 and this node at 1/5 gives true. A node with no parent is
            // never active.
            return ParentNode != null && ParentNode.UserData.Points == ParentNode.GetTotalPoints() && UserData.Points != GetTotalPoints();
        }
    }

    public void Awake()
    {
        Root = FindObjectOfType<WeaponPointNodeRoot>();
        weaponPointRenderer = GetComponent<WeaponPointNodeRenderer>();
        // The save record's name comes from the GameObject name.
        UserData.Name = gameObject.name;
    }

    public void Init(WeaponPointConfigData configData)
    {
        ConfigData = configData;
        UserData.ID = ConfigData.ID;
    }

    public void AwardPoint()
    {
        // Does nothing when there are no points to spend, so no analytics event fires.
        if (!WeaponPointsSystem.HasPoints) return;

        EventBuilder.Build(AdCategories.IS.BEASTS_MM, AdActions.IS.BEAST_POINTS_SPEND, AdLabels.IS.DEFAULT, AdValues.IS.UNIT, new Dictionary<string, object>() { { "beast-name", ConfigData.Name } });

        WeaponPointsSystem.Spend();
        UserData.Points++;

        // Reaching the total exactly, for example going from 2 to 3 of 3, starts the unlock.
        // Points above the total are clamped back down afterwards.
        if (UserData.Points == GetTotalPoints())
        {
            Unlock();
        }
        if (UserData.Points > GetTotalPoints())
        {
            UserData.Points = GetTotalPoints();
        }

        // The root is invalidated after the points change so that other nodes can re-evaluate
        // IsActiveNode.
        Root.Invalidate();
        GetComponent<WeaponPointNodeRenderer>().AwardPoint();
    }

    public void Unlock()
    {
        EventBuilder.Build(AdCategories.IS.BEASTS_MM, AdActions.IS.BEAST_UNLOCK, AdLabels.IS.DEFAULT, AdValues.IS.UNIT,new Dictionary<string, object>() { { "beast-name", ConfigData.Name } });

        UserData.Unlocked = true;
        // Sets the flag at once but runs the visual and saving part one second later through a
        // name-based Invoke.
        Invoke("DoUnlock", 1.0f);
    }

    public void ShowInfo()
    {
        Root.ShowInfo(this);
    }

    public int GetTotalPoints()
    {
        // Tiers 0 to 3 read their totals from the remote configuration. Any other tier needs 1
        // point.
        switch (ConfigData.Tier)
        {
            case 0: return PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapons_points_tier_0;
            case 1: return PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapons_points_tier_1;
            case 2: return PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapons_points_tier_2;
            case 3: return PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapons_points_tier_3;
        }
        return 1;
    }

    void DoUnlock()
    {
        weaponPointRenderer.OnUnlock();
        Root.NodeCollectionController.NodeUnlocked(this);

        // The unlocked beast is saved locally, and then the user data goes online when a user
        // handler exists.
        PrefabMonoSingleton<GameManager>.Instance.beastsLoader.SaveUnlockBeast(this);
        if (PrefabMonoSingleton<GameManager>.Instance.amazonManager.userHandler != null)
            PrefabMonoSingleton<GameManager>.Instance.amazonManager.userHandler.SaveUserDataOnline();
    }
}
