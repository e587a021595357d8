/*
 * Plays hazard set pieces and first-run rounds through the engine host. Each test boots a fresh
 * profile, loads a gameplay scene that a HazardFixtures builder fills in, moves the player,
 * enemies or a boss, then advances simulated time and asserts on round state, life values, sprites
 * and popups. Time advances with Run, RunUntil or Step. RunUntil returns whether its condition
 * held within the time limit, which is why each call sits inside Assert.True. Every test ends by
 * checking that EngineHost.Exceptions is empty, so an exception logged during the simulated frames
 * fails the test even when every other assertion passes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests
{
    [Fact]
    public void TowerRound1IntroEndsInGameStartedAndTheCameraFollowsObrotra()
    {
        BootTests.BootFresh();
        // The dialogs are registered before the scene loads, so the intro has its conversation
        // available once it starts.
        EnemyFixtures.RegisterDialogs();
        GamePlayManager gm = GameplayScene.Load("Tower_Round_1", HazardFixtures.BuildTowerIntro);
        Player player = GameplayScene.Player(gm);
        Transform cam = gm.CameraManager.CameraFollow.transform;
        GameObject building = GameObject.Find("Building Intro");
        // The player is placed at x = 8 while the intro is still running, so later the camera has
        // a target away from its starting x of 0.
        player.transform.position = new Vector3(8f, -2f, player.transform.position.z);

        // The intro is waiting on its dialog: the state is still INTRO_STARTED, the camera has not
        // moved and the HUD canvas stays disabled until the dialog is read.
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<UIDialogs>() != null, 5f));
        Assert.Equal(RoundState.INTRO_STARTED, GamePlayManager.GameState);
        Assert.Equal(0f, cam.position.x);
        Assert.False(gm.UIManager.gameplayPanel.canvas.enabled);
        // Reading the named dialog through to its end is what lets the round move on to
        // GAME_STARTED within the next 5 seconds.
        EnemyFixtures.ReadDialog("TOWER_ROUND_1_INTRO");
        Assert.True(EngineHost.RunUntil(() => GamePlayManager.GameState == RoundState.GAME_STARTED, 5f));

        // Once play starts, the intro building is hidden, the player is active with z reset to 0,
        // and the HUD canvas is shown.
        Assert.False(building.activeSelf);
        Assert.True(player.isActive);
        Assert.Equal(0f, player.transform.position.z);
        Assert.True(gm.UIManager.gameplayPanel.canvas.enabled);
        EngineHost.Run(1f);
        // After one second of following a player at x = 8, the camera is expected to pass x = 4.
        Assert.True(cam.position.x > 4f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CycleTrapShootsObrotraOutsideTheRingAndSendsEnemiesThreeAtATime()
    {
        BootTests.BootFresh();
        // Gauntlet wraps the cycle trap builder, and HoldBackSwarm keeps the regular swarm out, so
        // every ThugBrain counted below comes from the trap.
        GamePlayManager gm = GameplayScene.Load("Tower_Round_4", HazardFixtures.Gauntlet(HazardFixtures.CycleTrap));
        HazardFixtures.HoldBackSwarm(gm);
        Player player = HazardFixtures.Feet(gm);
        // A melee attack sets the gauntlet going; the first batch is expected to be exactly three
        // thugs within 3 seconds.
        player.combat.MeleeAttack(DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<ThugBrain>().Length == 3, 3f));
        // This snapshot of the first batch is what later tells the next batch apart from it.
        EnemyBase[] sent = Object.FindObjectsOfType<ThugBrain>();

        // The recorder only collects hits made while the using block is open.
        using (HitRecorder recorder = new HitRecorder())
        {
            // The player is still at the position given by Feet, inside the ring, so 1.5 seconds
            // pass with no ELECTRICITY hit.
            EngineHost.Run(1.5f);
            Assert.DoesNotContain(DamageType.ELECTRICITY, recorder.Hits);
            // Moving to (8, -2) puts the player outside the ring, where an ELECTRICITY hit must
            // arrive within 3 seconds.
            player.transform.position = new Vector3(8f, -2f, 0f);
            Assert.True(EngineHost.RunUntil(() => recorder.Hits.Contains(DamageType.ELECTRICITY), 3f));
        }

        foreach (EnemyBase enemy in sent)
        {
            // Each enemy takes 1000 damage so that the whole first batch goes down at once.
            EnemyFixtures.Hit(enemy, 1000f, DamageType.NORMAL);
        }
        // Only thugs that are not in the snapshot are counted, so the expected 3 is the second
        // batch of three.
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<ThugBrain>().Count(e => !sent.Contains(e)) == 3, 5f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void GridLightsAllButTheSafeSlotsToHurtAndEndsAfterItsRounds()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Tower_Round_9", HazardFixtures.Gauntlet(HazardFixtures.GridTrap));
        HazardFixtures.HoldBackSwarm(gm);
        Player player = HazardFixtures.Feet(gm);
        // The as cast yields null if the first trap manager is not a GridTrapManager, and the
        // first slot lookup would then throw.
        GridTrapManager trap = Object.FindObjectOfType<TrapsManager>().trapManagers[0] as GridTrapManager;
        player.combat.MeleeAttack(DamageType.NORMAL);
        // Passing true includes inactive slots, so every slot is in the array whether it is lit or
        // not.
        GridSlot[] slots = trap.GetComponentsInChildren<GridSlot>(true);
        // A lit slot is one whose Collider2D is enabled; the test waits until three are lit.
        Assert.True(EngineHost.RunUntil(() => slots.Count(s => s.GetComponent<Collider2D>().enabled) == 3, 5f));

        // Single also checks that exactly one slot is unlit, so with three lit the grid has four
        // slots at this point.
        GridSlot safe = slots.Single(s => !s.GetComponent<Collider2D>().enabled);
        player.transform.position = safe.transform.position;
        EngineHost.Run(0.5f);
        // Half a second on the unlit slot leaves life at the full 100.
        Assert.Equal(100f, player.LifeValue);
        player.transform.position = slots.First(s => s != safe).transform.position;
        EngineHost.Run(0.5f);
        // Half a second on any other slot, which is lit, costs life.
        Assert.True(player.LifeValue < 100f);
        // After its rounds the trap deactivates its own GameObject, which is expected within 5
        // seconds.
        Assert.True(EngineHost.RunUntil(() => !trap.gameObject.activeSelf, 5f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TrainWarningSignShowsTheLaneAndSideThenTheTrainRunsOverWhoeverIsInIt()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2", HazardFixtures.BuildTrains);
        HazardFixtures.HoldBackSwarm(gm);
        Player player = GameplayScene.Player(gm);
        TrainWarning warning = Object.FindObjectOfType<TrainWarning>();
        // The four signs are top-left, top-right, bottom-left and bottom-right; lane and side are
        // read from which one shows a count.
        WarningCountDown[] signs = { warning.topLeftWarning, warning.topRightWarning, warning.bottomLeftWarning, warning.bottomRightWarning };

        // A sign shows its warning by filling counterText; the first one is expected within 7
        // seconds.
        Assert.True(EngineHost.RunUntil(() => signs.Any(s => !string.IsNullOrEmpty(s.counterText.text)), 7f));
        // Single also checks that only one sign counts down at a time.
        WarningCountDown sign = signs.Single(s => !string.IsNullOrEmpty(s.counterText.text));
        bool top = sign == warning.topLeftWarning || sign == warning.topRightWarning;
        bool fromRight = sign == warning.topRightWarning || sign == warning.bottomRightWarning;
        CameraFollow cam = gm.CameraManager.CameraFollow;
        // Worked through: a sign on the right side sits 1 unit inside cam.Max.x, and one on the
        // left sits 1 unit inside cam.Min.x, compared to 3 decimal places.
        Assert.Equal(fromRight ? cam.Max.x - 1f : cam.Min.x + 1f, sign.transform.position.x, 3);
        // The lane picks the train by name: a top sign means "Upper Train", a bottom sign means
        // "Lower Train".
        Train train = Object.FindObjectsOfType<Train>().Single(t => t.name == (top ? "Upper Train" : "Lower Train"));
        player.transform.position = new Vector3(0f, train.transform.position.y, 0f);
        EngineHost.Run(2f);
        // While the warning runs, two seconds in the lane at x = 0 do no damage.
        Assert.Equal(100f, player.LifeValue);

        // Within 3 more seconds the train reaches x = 0 and kills the player.
        Assert.True(EngineHost.RunUntil(() => player.LifeValue <= 0f, 3f));
        // At that moment the train is still on the side its sign showed: positive x when it comes
        // from the right, negative when it comes from the left.
        Assert.Equal(fromRight ? 1f : -1f, Mathf.Sign(train.transform.position.x));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ElectricPuddleSwitchShocksEnemiesAndObrotraInThePuddleUntilItsCooldownEnds()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2", HazardFixtures.BuildElectricPuddle);
        Player player = HazardFixtures.Feet(gm);
        ElectricPuddle puddle = Object.FindObjectOfType<ElectricPuddle>();
        // This is the first attacking enemy of wave 0, whose life is checked after the shock.
        EnemyBase enemy = gm.SwarmManager.Waves[0].attackingList[0];
        player.transform.position = new Vector3(-4f, 0f, 0f);
        // The test waits until the enemy has left its falling and jump-entry states, so that it is
        // standing in the scene before the switch is thrown.
        Assert.True(EngineHost.RunUntil(() => !(enemy.CurrentState is FallState || enemy.CurrentState is JumpEntryState), 3f));
        Assert.False(puddle.IsTrapActive);

        using (HitRecorder recorder = new HitRecorder())
        {
            // Tapping Action throws the switch. Two tenths of a second later the trap is active,
            // its effect is shown and the enemy is below 30 life.
            GameplayScene.Tap("Action");
            EngineHost.Run(0.2f);
            Assert.True(puddle.IsTrapActive);
            Assert.True(puddle.effect.activeSelf);
            Assert.True(enemy.LifeValue < 30f);
            // The player at (-4, 0) is shocked as well, within 1.5 seconds.
            Assert.True(EngineHost.RunUntil(() => recorder.Hits.Contains(DamageType.ELECTRICITY), 1.5f));
        }
        // Two more seconds run out the cooldown, and the puddle turns inactive again.
        EngineHost.Run(2f);
        Assert.False(puddle.IsTrapActive);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ABossOnTheClonerSwitchLetsACloneOutUnlessObrotraShutsItOff()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2", HazardFixtures.BuildCloner);
        HazardFixtures.HoldBackSwarm(gm);
        Player player = HazardFixtures.Feet(gm);
        ClonerSwitch clonerSwitch = Object.FindObjectOfType<ClonerSwitch>();
        // This baseline count lets the test detect exactly one extra thug later.
        int thugs = Object.FindObjectsOfType<ThugBrain>().Length;

        // A boss standing on the switch keeps it showing "Switch Off".
        GameObject boss = HazardFixtures.Boss(clonerSwitch.transform.position);
        EngineHost.Run(0.2f);
        Assert.Equal("Switch Off", clonerSwitch.spriteRenderer.sprite.name);
        // When the boss steps off, the switch flips to "Switch On" and a clone appears within 3
        // seconds.
        boss.transform.position = new Vector3(20f, 0f, 0f);
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<ThugBrain>().Length == thugs + 1, 3f));
        Assert.Equal("Switch On", clonerSwitch.spriteRenderer.sprite.name);

        // Stepping back on turns the switch off again.
        boss.transform.position = clonerSwitch.transform.position;
        EngineHost.Run(0.2f);
        Assert.Equal("Switch Off", clonerSwitch.spriteRenderer.sprite.name);
        boss.transform.position = new Vector3(20f, 0f, 0f);
        // The player stands on the switch before tapping Action, so the tap acts on this switch.
        // The sprite reads "Switch On" straight after the tap, with no frame run.
        player.transform.position = clonerSwitch.transform.position;
        EngineHost.Run(0.2f);
        GameplayScene.Tap("Action");
        Assert.Equal("Switch On", clonerSwitch.spriteRenderer.sprite.name);
        EngineHost.Run(3f);
        // Three more seconds pass, and the count is still the baseline plus the single earlier
        // clone, so no second clone came out.
        Assert.Equal(thugs + 1, Object.FindObjectsOfType<ThugBrain>().Length);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LabRound1FirstRunWalksOutOfTheTankPresetsTheBeastBarAndStartsAfterTheDefeatEnemiesPopup()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_1", HazardFixtures.BuildEscapeTank);
        Player player = GameplayScene.Player(gm);
        UIGamePlay hud = gm.UIManager.gameplayPanel;

        // The round holds in INTRO_STARTED while the "Defeat enemies" popup is open, even though
        // the HUD canvas is already enabled.
        Assert.True(EngineHost.RunUntil(() => MenuFixtures.OpenPopupName() == "Tutorial Defeat enemies Popup", 5f));
        // Only x and y are compared: the player has walked out to (2, -2).
        Assert.Equal(new Vector2(2f, -2f), (Vector2)player.transform.position);
        // The beast bar is preset to 0.95, compared to 3 decimal places.
        Assert.Equal(0.95f, hud.healthAndBeast.beastBar.fillAmount, 3);
        Assert.True(hud.canvas.enabled);
        Assert.Equal(RoundState.INTRO_STARTED, GamePlayManager.GameState);

        MenuFixtures.OpenPopup().Close();
        // One 30 fps frame after the popup closes is enough to enter GAME_STARTED.
        EngineHost.Step(1f / 30f);
        Assert.Equal(RoundState.GAME_STARTED, GamePlayManager.GameState);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LabRound2FirstRunEquipsTheTutorialWeaponsAndWalksThroughSwapDurabilityAndLegendaryPopups()
    {
        BootTests.BootFresh();
        SpecialsFixtures.RegisterCock();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2", HazardFixtures.BuildTutorialRound2);
        UIWheel wheel = gm.UIManager.gameplayPanel.uiWheel;

        // Empty wheel slots are filtered out, and the remaining weapon names are compared in slot
        // order.
        Assert.Equal(new[] { "BAGUETTE", "CHICKEN DRUMSTICKS", "COCK SOCK" }, wheel.spawnedSlots.Where(s => s.Weapon != null).Select(s => s.Weapon.weaponName).ToArray());
        Assert.Equal("Tutorial Weapon swap Popup", MenuFixtures.OpenPopupName());
        WeaponEquipmentManager weapons = GameplayScene.Player(gm).weaponManager;
        // No weapon is equipped while the swap popup is open.
        Assert.Null(weapons.CurrentWeapon);
        MenuFixtures.OpenPopup().Close();
        EngineHost.Step(1f / 30f);
        // Closing the swap popup and running one frame equips the first tutorial weapon.
        Assert.Equal("BAGUETTE", weapons.CurrentWeapon.weaponName);
        Assert.Equal("Tutorial Weapon durability Popup", MenuFixtures.OpenPopupName());
        MenuFixtures.OpenPopup().Close();
        EngineHost.Step(1f / 30f);
        // The popups chain: closing durability opens legendary activation.
        Assert.Equal("Tutorial Legendary activation", MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SlaughterhouseFightsThePickedEnemiesAndGameOverOffersRetryOrGiveUp()
    {
        GameManager game = BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("SlaughterHouse", HazardFixtures.BuildSlaughterHouse);
        // The recorder is created before the round is lost, so GAME_LOST is captured in its
        // States.
        RoundRecorder round = new RoundRecorder();
        EnemySelection picker = Object.FindObjectOfType<EnemySelection>();
        Player player = GameplayScene.Player(gm);
        // The arena data offers exactly these two enemies, in this order.
        Assert.Equal(new[] { "Blue Thug", "Illuminati Assassin" }, ArenaDataLoader.EnemiesList.Select(e => e.Name).ToArray());

        picker.AddEntry("Blue Thug");
        picker.AddEntry("Blue Thug");
        picker.AddEntry("Illuminati Assassin");
        picker.AddEntry("Illuminati Assassin");
        picker.RemoveEntry("Illuminati Assassin");
        // Adding two of each and removing one assassin gives counts x2 and x1. The first
        // UIEnemyEntry found is skipped before the counts are compared.
        Assert.Equal(new[] { "x2", "x1" }, picker.GetComponentsInChildren<UIEnemyEntry>().Skip(1).Select(e => e.countText.text).ToArray());
        Object.FindObjectOfType<UISlaughterHouseController>().StartGame();
        EngineHost.Run(0.5f);
        // Only active wave members are listed, and they match the picks in the order they were
        // picked.
        Assert.Equal(new[] { "Blue Thug", "Blue Thug", "Illuminati Assassin" }, gm.SwarmManager.Waves[0].Enemies.Where(e => e.isActive).Select(e => e.Name).ToArray());

        // A 1000 damage hit from the enemy side is meant to end the round.
        player.OnHit(CanDamageID.ID.Enemy, 1000f, DamageType.NORMAL, 0f, null);
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_LOST), 5f));
        Assert.Equal("Game Over Panel", game.views.panelManager.CurrentPanel);
        // SendMessage calls DoRetry by name on the controller. Straight afterwards life is back to
        // 100 and the game is not paused.
        Object.FindObjectOfType<UISlaughterHouseController>().SendMessage("DoRetry");
        Assert.Equal(100f, player.LifeValue);
        Assert.False(GamePlayManager.GameIsPaused);
        EngineHost.Run(0.2f);
        // Two tenths of a second later, the retry leads to the weapon equip panel.
        Assert.Equal("Weapon equip Panel", game.views.panelManager.CurrentPanel);

        Object.FindObjectOfType<UISlaughterHouseController>().SendMessage("DoGiveUp");
        // Giving up is complete once a GamePlayManager other than the current one exists, which is
        // allowed up to 10 seconds.
        Assert.True(EngineHost.RunUntil(() => GameplayScene.Manager() != null && GameplayScene.Manager() != gm, 10f));
        Assert.Empty(EngineHost.Exceptions);
    }
}
