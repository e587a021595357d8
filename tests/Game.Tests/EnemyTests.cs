/*
 * Checks the scene's own enemies and the systems around them. The thug tests cover attacking,
 * flinching, death and loot. Another test sends nine special weapon damage types at thugs and
 * checks each reaction. A blocking troll must take no combo. The tutorial must restart on death
 * and hand over to Lab_Round_1, and the arena picker must list each enemy kind once with its
 * count. Each test boots fresh and ends by requiring that the engine logged no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    class DeathRecorder : EventListener
    {
        public List<EnemyBase> Died = new List<EnemyBase>();

        public DeathRecorder()
        {
            Eve.Listen<E_EnemyDied>(e => Died.Add((e as E_EnemyDied).enemy), this);
        }
    }

    [Fact]
    public void AThugJumpsInWalksUpAndItsAttackFrameHurtsThePlayer()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2");
        Player player = GameplayScene.Player(gm);
        // The first attacker of the first wave is a thug built by GameplayScene.RegisterEnemy.
        ThugBrain thug = (ThugBrain)gm.SwarmManager.Waves[0].attackingList[0];
        float life = player.LifeValue;

        // A new thug is either in its jump entry or falling when the round starts.
        Assert.True(thug.CurrentState is JumpEntryState || thug.CurrentState is FallState);
        Assert.True(EngineHost.RunUntil(() => thug.CurrentState is EnemyMeleeAttackState, 10f));
        // By its first melee attack the thug stands within the floor's x bounds, -12 to 12.
        Assert.InRange(thug.transform.position.x, GameplayScene.FloorMin.x, GameplayScene.FloorMax.x);
        // HitCounter rising above zero shows the attack landed.
        Assert.True(EngineHost.RunUntil(() => thug.MeleeState.HitCounter > 0, 2f));
        Assert.True(player.LifeValue < life);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AHitFlinchesAThugAndTheLastHitKillsItDropsIllumiAndFreesItsPlace()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2");
        DeathRecorder deaths = new DeathRecorder();
        ThugBrain thug = (ThugBrain)gm.SwarmManager.Waves[0].attackingList[0];
        // One second lets the thug finish entering before the first hit.
        EngineHost.Run(1f);

        EnemyFixtures.Hit(thug, 10f, DamageType.NORMAL);
        Assert.IsType<EnemyDamageState>(thug.CurrentState);
        // Default thug life is 30, so a 10-damage hit leaves the health bar at 20.
        Assert.Equal(20f, thug.enemyUI.healthBar.currentHealth);

        // 25 more exceeds the 20 left, so this hit kills. The position is taken at once to find
        // the drop.
        EnemyFixtures.Hit(thug, 25f, DamageType.NORMAL);
        Vector3 body = thug.transform.position;
        Assert.IsType<EnemyDeadState>(thug.CurrentState);
        Assert.DoesNotContain(thug, gm.SwarmManager.ActiveEntities);
        // An Illumi pickup must lie within about 3 units of where the thug died.
        Assert.Contains(Object.FindObjectsOfType<IllumiPickUp>(), p => Vector3.Distance(p.transform.position, body) <= 3.01f);
        // A hit on a dead thug leaves its life at 0, not below.
        EnemyFixtures.Hit(thug, 25f, DamageType.NORMAL);
        Assert.Equal(0f, thug.LifeValue);

        Assert.True(EngineHost.RunUntil(() => deaths.Died.Contains(thug), 5f));
        // Once its death event has come, the thug is gone from the wave's enemy list as well as
        // the active list.
        Assert.DoesNotContain(thug, gm.SwarmManager.Waves[0].Enemies);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SpecialWeaponHitsSendEnemiesIntoTheirReactions()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2");
        EnemyFixtures.RegisterWeaponEffects();
        DeathRecorder deaths = new DeathRecorder();
        // Nine damage types, one per spawned thug by index.
        DamageType[] hits = { DamageType.ELECTRICITY, DamageType.STUN, DamageType.THAWED, DamageType.RAPTURE, DamageType.DWARF, DamageType.CHARGE_ATTACK, DamageType.PUSH, DamageType.EXPLOSION, DamageType.DROWN };
        List<EnemyBase> thugs = EnemyFixtures.Spawn(gm, "Blue Thug", hits.Length);
        EngineHost.Run(1f);

        for (int i = 0; i < hits.Length; i++)
        {
            // Each thug is given the three weapon names before its hit.
            thugs[i].InitWeaponEffects(new List<string> { "HESUS TOAST", "THAW'S HAMMER", "THE DWARF MAKER" });
            EnemyFixtures.Hit(thugs[i], 1f, hits[i]);
        }

        // Only the first eight are compared by state name. The ninth, hit by DROWN, is checked
        // through the death list instead.
        string[] states = thugs.Take(8).Select(t => t.CurrentState.GetType().Name).ToArray();
        Assert.Equal(new[] { "EnemyElectrifiedState", "StunState", "ThawedState", "RaptureState", "TurnDwarfState", "EnemyKnockBack", "EnemyKnockBack", "EnemyKnockBack" }, states);
        // The drowned thug is the only death so far.
        Assert.Equal(new[] { thugs[8] }, deaths.Died.ToArray());
        Assert.True(thugs[1].enemyUI.stunnedIcon.activeSelf);
        Assert.False(thugs[8].isActive);
        EngineHost.Run(0.5f);
        // Thug 4 took 1 DWARF damage from its 30. Its life staying at 29 shows the 100-damage hit
        // took nothing while it was dwarfed.
        EnemyFixtures.Hit(thugs[4], 100f, DamageType.NORMAL);
        Assert.Equal(29f, thugs[4].LifeValue);
        Assert.True(thugs[4].transform.localScale.x < 0.5f);
        // Moving the player onto the dwarf leads to its death within 2 seconds.
        GameplayScene.Player(gm).transform.position = thugs[4].transform.position;
        Assert.True(EngineHost.RunUntil(() => deaths.Died.Contains(thugs[4]), 2f));
        // The raptured thug dies within 3 seconds without further hits.
        Assert.True(EngineHost.RunUntil(() => deaths.Died.Contains(thugs[3]), 3f));
        // The electrified thug keeps losing life after its 1-damage hit and drops below 29.
        Assert.True(thugs[0].LifeValue < 29f);
        Assert.True(EngineHost.RunUntil(() => !(thugs[1].CurrentState is StunState), 3f));
        Assert.False(thugs[1].enemyUI.stunnedIcon.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PunchesOnABlockingTrollAreShruggedOffAndGiveNoCombo()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2");
        EnemyFixtures.RegisterTroll();
        Player player = GameplayScene.Player(gm);
        EnemyBase troll = EnemyFixtures.Spawn(gm, "Internet Troll", 1)[0];
        EngineHost.Run(0.5f);
        // Every active entity, troll included, is moved far off to x 100. The troll alone is then
        // placed one Direction step in front of the player, so only it is in reach.
        foreach (Entity other in gm.SwarmManager.ActiveEntities)
        {
            other.transform.position = new Vector3(100f, 0f, 0f);
        }
        troll.transform.position = player.transform.position + player.Direction;

        // This first punch is the one the combo count of 1 comes from.
        player.combat.MeleeAttack(DamageType.NORMAL);
        float life = troll.LifeValue;
        // Hitting for life minus 30 leaves exactly 30 and puts the troll into its block state.
        EnemyFixtures.Hit(troll, life - 30f, DamageType.NORMAL);
        Assert.IsType<EnemyBlockState>(troll.CurrentState);
        // This punch lands on the block. It neither raises the combo nor takes life.
        player.combat.MeleeAttack(DamageType.NORMAL);

        Assert.Equal(1, player.combat.Combo.ComboCount);
        Assert.Equal(30f, troll.LifeValue);
        Assert.Empty(EngineHost.Exceptions);
    }

    // After the news paper's two dialogs OBROTRA walks right into the shop's entrance, which lets the first thug in.
    static void WalkIntoTheTutorialShop()
    {
        // For each dialog the helper waits until the dialog background shows, then reads that
        // dialog.
        foreach (string id in new[] { "TUTORIAL_DIALOGUE_1", "TUTORIAL_DIALOGUE_2" })
        {
            Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 10f));
            EnemyFixtures.ReadDialog(id);
        }
        // It holds right until any thug is active, then releases the input so the player stops.
        EngineHost.SetAxis("Horizontal", 1f);
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<ThugBrain>().Any(t => t.isActive), 5f));
        EngineHost.SetAxis("Horizontal", 0f);
    }

    [Fact]
    public void DyingInTheTutorialRestartsItUntilTheAssassinsComeThenItMovesOnToLabRound1()
    {
        GameManager game = BootTests.BootFresh();
        EnemyFixtures.RegisterDialogs();
        EnemyFixtures.RegisterTutorial();
        // Lab_Round_1 is registered without being loaded, so the tutorial's hand-off has a scene
        // to open.
        GameplayScene.Register<GamePlayManager>("Lab_Round_1");
        LoadingManager.LoadScene("Tutorial Part 1");
        Assert.True(EngineHost.RunUntil(() => GameplayScene.Manager() != null && GameplayScene.Manager().PlayerManager != null, 10f));
        TutorialManager tutorial = (TutorialManager)GameplayScene.Manager();

        WalkIntoTheTutorialShop();
        // Exactly one thug is active after the walk.
        Assert.Single(Object.FindObjectsOfType<ThugBrain>(), t => t.isActive);
        // 1000 enemy-owned damage kills the player outright.
        EnemyFixtures.Hit(GameplayScene.Player(tutorial), 1000f, DamageType.NORMAL, CanDamageID.ID.Enemy);
        // A different manager instance in the same scene name means the tutorial restarted rather
        // than moved on.
        Assert.True(EngineHost.RunUntil(() => GameplayScene.Manager() != tutorial && GameplayScene.Manager() != null && GameplayScene.Manager().PlayerManager != null, 10f));
        Assert.Equal("Tutorial Part 1", LoadingManager.ActiveScene);

        // Three waves of thugs beaten, the cart brings the assassins, who shoot OBROTRA dead after dialog 7.
        WalkIntoTheTutorialShop();
        // Each frame this kills every active thug with life left and stops once a dialog opens.
        Assert.True(EngineHost.RunUntil(() =>
        {
            foreach (ThugBrain thug in Object.FindObjectsOfType<ThugBrain>())
            {
                if (thug.isActive && thug.life > 0)
                {
                    EnemyFixtures.Hit(thug, 1000f, DamageType.NORMAL);
                }
            }
            return UIDialogs.Instance.dialogBackground.activeSelf;
        }, 60f));
        EnemyFixtures.ReadDialog("TUTORIAL_DIALOGUE_7");
        Assert.True(EngineHost.RunUntil(() => LoadingManager.ActiveScene == "Lab_Round_1" && GameplayScene.Manager() != null, 20f));
        // The tutorial data records that part 1 was shown.
        Assert.True(game.tutorialLoader.TutorialData.hasShowedPart1Tutorial);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PickingArenaEnemiesListsEachKindOnceWithItsCount()
    {
        BootTests.BootFresh();
        GameObject entryPrefab = EngineHost.CreatePrefab("Enemy Entry", typeof(RectTransform));
        UIEnemyEntry entryRow = (UIEnemyEntry)MenuFixtures.Add(entryPrefab, typeof(UIEnemyEntry));
        GameObject list = new GameObject("Enemy Selection", typeof(RectTransform));
        EnemySelection selection = (EnemySelection)MenuFixtures.Add(list, typeof(EnemySelection));
        selection.enemyEntryPrefab = entryRow;

        // Blue Thug is added twice, and Makeup Monkey is added then removed.
        selection.AddEntry("Blue Thug");
        selection.AddEntry("Makeup Monkey");
        selection.AddEntry("Blue Thug");
        selection.RemoveEntry("Makeup Monkey");
        // One frame lets the list's rows update.
        EngineHost.Step(1f / 30f);

        UIEnemyEntry[] rows = selection.content.GetComponentsInChildren<UIEnemyEntry>();
        // One row per kind, with the name and the count text joined by a space.
        Assert.Equal(new[] { "Blue Thug x2" }, rows.Select(r => r.enemyNameText.text + " " + r.countText.text).ToArray());
        Assert.Equal(new[] { "Blue Thug" }, selection.GetEnemyList.Select(e => e.Name).ToArray());
        Assert.Empty(EngineHost.Exceptions);
    }
}
