using System;
using System.Linq;
using UnityEngine;

// The special weapons, special forms and props the specials, forms and pick-ups tests need, built from the game's classes.
public static class SpecialsFixtures
{
    // A legendary's special at "Prefabs/Weapons/<weaponName>", which the player's weapons pool loads for an equipped legendary.
    public static T RegisterSpecial<T>(string weaponName) where T : SpecialWeapons
    {
        // The special is registered at the path the weapons pool loads from, so it must exist
        // before the round loads.
        GameObject go = EngineHost.CreatePrefab(weaponName);
        Child(go, "Art", typeof(Animator));
        GameObject fx = Child(go, "FX");
        // The special's effect starts hidden.
        fx.SetActive(false);
        // Asmund's axe also carries a ThrowingWeapon. It is added first, so it is already on the
        // object when the special is added.
        if (typeof(T) == typeof(AsmundAxe))
        {
            go.AddComponent<ThrowingWeapon>()._ownerId = CanDamageID.ID.Player;
        }
        T special = go.AddComponent<T>();
        special._ownerId = CanDamageID.ID.Player;
        special.weaponFX = fx;
        EngineHost.RegisterResource("Prefabs/Weapons/" + weaponName, go);
        // What the enemies show when a legendary hits them (SpecialWeaponsFeedback)
        foreach (string feedback in new[] { "Hesus Toast Ray", "Thaw's_Hammer_Freeze", "DwarfMaker_BloodSplat" })
        {
            GameObject fxPrefab = EngineHost.CreatePrefab(feedback);
            Child(fxPrefab, "Art", typeof(Animator));
            EngineHost.RegisterResource("Prefabs/Game/Weapons/" + feedback, fxPrefab);
        }
        return special;
    }

    // The Giant Cock form the Cock Sock summons, at "Prefabs/Playerforms/COCK SOCK"; its attack clip hits on its attack frame.
    public static GiantCock RegisterCock()
    {
        GameObject go = EngineHost.CreatePrefab("COCK SOCK");
        go.tag = "Player";
        GameObject rig = Child(go, "Rig", typeof(Animator));
        // An animation event 0.2 seconds into the attack clip calls AnimationTrigger with ATTACK,
        // which is when the peck lands.
        EngineHost.AddAnimationEvent(rig.GetComponent<Animator>(), PlayerCockAnimator.Attack, 0.2f, "AnimationTrigger", AnimationEvents.ATTACK);
        PlayerCockAnimator animator = rig.AddComponent<PlayerCockAnimator>();
        CockCombat combat = Child(go, "Combat", typeof(CockCombat)).GetComponent<CockCombat>();
        combat._ownerId = CanDamageID.ID.Player;
        // 50 per peck, as the cock test expects (1000 - 50).
        combat.damage = 50f;
        GiantCock cock = go.AddComponent<GiantCock>();
        animator._playerController = cock;
        combat.player = cock;
        cock.combat = combat;
        cock.moveState = new CockMoveState();
        cock.attackState = new CockAttackState();
        cock.endingState = new CockEndingState();
        EngineHost.RegisterResource("Prefabs/Playerforms/COCK SOCK", cock);
        return cock;
    }

    // Asmund's ghost, at "Prefabs/Playerforms/ASMUND".
    public static Asmund RegisterAsmund()
    {
        GameObject go = EngineHost.CreatePrefab("ASMUND");
        GameObject rig = Child(go, "Rig", typeof(Animator));
        EngineHost.AddAnimationEvent(rig.GetComponent<Animator>(), AsmundAnimator.Attack, 0.2f, "AnimationTrigger", AnimationEvents.ATTACK);
        AsmundAnimator animator = rig.AddComponent<AsmundAnimator>();
        animator.attackFX = Child(rig, "Attack FX");
        AsmundCombat combat = Child(go, "Combat", typeof(AsmundCombat)).GetComponent<AsmundCombat>();
        combat._ownerId = CanDamageID.ID.Player;
        // 40 per ghost strike, as the Asmund test expects (1000 - 40).
        combat.damage = 40f;
        GameObject ghost = Child(go, "Ghost", typeof(SpriteRenderer));
        Asmund asmund = go.AddComponent<Asmund>();
        animator._playerController = asmund;
        combat.player = asmund;
        asmund.combat = combat;
        asmund.ghost = ghost.transform;
        asmund.ghostSprite = ghost.GetComponent<SpriteRenderer>();
        asmund.moveState = new AsmundMoveState();
        asmund.attackState = new AsmundAttackState();
        asmund.endingState = new AsmundEndingState { ghostFXs = new[] { Child(go, "Ghost FX") } };
        EngineHost.RegisterResource("Prefabs/Playerforms/ASMUND", asmund);
        return asmund;
    }

    // A prop of the level under the scene's extras (GamePlayManager.Start finds the LevelItems).
    public static T Prop<T>(GameObject extras, string name, Vector3 position) where T : Component
    {
        GameObject go = Child(extras, name);
        go.transform.position = position;
        Child(go, "Art", typeof(Animator));
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }

    // What the player prefab carries for the pick-ups: the pick-up trigger (PickUpCollider); the dropped items are
    // trigger colliders tagged "PickUp".
    public static void LetObrotraPickUp(GamePlayManager gm)
    {
        Player player = GameplayScene.Player(gm);
        PickUpCollider pickUps = player.GetComponentInChildren<PlayerColliders>().pickUpCollider.gameObject.AddComponent<PickUpCollider>();
        pickUps.player = player;
        pickUps.triggers = new[] { PickUpBase.ID.ILLUMI, PickUpBase.ID.HEALTH };
        PickableItemsManager items = gm.Spawner.pickUpItems;
        // Only the items queued in the two pools at this call are tagged, given an id by their
        // type and made triggers.
        foreach (PickUpBase item in items.IllumiPool.Queue.Concat(items.HealthPool.Queue))
        {
            item.tag = "PickUp";
            item.id = item is HealthPickUp ? PickUpBase.ID.HEALTH : PickUpBase.ID.ILLUMI;
            item.GetComponent<Collider2D>().isTrigger = true;
        }
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false, the child sits at the parent's origin.
        go.transform.SetParent(parent.transform, false);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }
}
