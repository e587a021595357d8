/*
 * Plays OBROTRA's moves against one held enemy in a story round and checks the numbers each move
 * leaves. Start boots a fresh game, equips any given weapons, loads Lab_Round_2 and parks the wave
 * so that one thug stands idle at a set distance; the fields it fills are shared by the test that
 * called it. Tests drive input through GameplayScene taps and EngineHost axes, run the engine for
 * set times, then check states, life values and HUD text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// One frame at 30 frames a second, for single EngineHost.Step calls.
    /// </summary>
    const float Frame = 1f / 30f;

    GameManager game;
    GamePlayManager gm;
    Player player;

    // A story round with OBROTRA at the origin facing right; the wave's enemies hold still
    // and the first one, in front of him at `distance`, takes hits without moving or fighting back.
    ThugBrain Start(float distance, params string[] weapons)
    {
        game = BootTests.BootFresh();
        for (int i = 0; i < weapons.Length; i++)
        {
            // Weapon i goes into slot i.
            game.gameLoader.EquipedWeapon(weapons[i], i);
        }
        gm = GameplayScene.Load("Lab_Round_2");
        player = GameplayScene.Player(gm);
        EnemyBase[] wave = gm.SwarmManager.Waves[0].Enemies.ToArray();
        foreach (EnemyBase enemy in wave)
        {
            enemy.isActive = false;
            // Parked off to one side and inactive so they cannot interfere.
            enemy.transform.position = new Vector3(-11f, -5f, 0f);
        }
        ThugBrain target = (ThugBrain)wave[0];
        // 100-second idle and damage states outlast every test, so the target neither moves nor
        // fights back.
        target.IdleState.idleTime = 100f;
        target.DamageState.duration = 100f;
        // 1000 life keeps it alive; each damage check subtracts from 1000.
        target.life = 1000f;
        target.isActive = true;
        // Forced into idle only after its settings are in place.
        target.StateMachine.ChangeState<EnemyIdleState>();
        target.transform.position = player.transform.position + new Vector3(distance, 0f, 0f);
        return target;
    }

    void Tap(string button, float wait)
    {
        // The wait lets each hit resolve before the next.
        GameplayScene.Tap(button);
        EngineHost.Run(wait);
    }

    [Fact]
    public void MovingStaysOnTheFloorAndTurnsObrotraTheWayHeGoes()
    {
        Start(3f);

        EngineHost.SetAxis("Horizontal", -1f);
        EngineHost.SetAxis("Vertical", -1f);
        // Five seconds down-left pins him in the floor's lower-left corner.
        EngineHost.Run(5f);

        Assert.Equal(Vector3.left, player.Direction);
        // Compared to 2 decimal places.
        Assert.Equal(GameplayScene.FloorMin.x, player.transform.position.x, 2);
        Assert.Equal(GameplayScene.FloorMin.y, player.transform.position.y, 2);

        EngineHost.SetAxis("Horizontal", 1f);
        EngineHost.SetAxis("Vertical", 0f);
        EngineHost.Run(0.5f);

        Assert.Equal(Vector3.right, player.Direction);
        Assert.True(player.transform.position.x > GameplayScene.FloorMin.x);
        // Leaves the axis at rest.
        EngineHost.SetAxis("Horizontal", 0f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EveryThirdPunchIsCriticalAndAComboLeftToLapseBanksItsScore()
    {
        ThugBrain target = Start(3f);
        UIGamePlay hud = gm.UIManager.gameplayPanel;

        Tap("Attack", 0.5f);
        Tap("Attack", 0.5f);
        // Two punches: 1000 → 980, 10 each.
        Assert.Equal(980f, target.life);
        Assert.Equal("2 X", hud.combo.comboText.text);
        Tap("Attack", 0.5f);

        Assert.Equal(3, player.combat.Combo.ComboCount);
        // The third punch deals 15, a critical: 980 → 965.
        Assert.Equal(965f, target.life);
        Assert.Equal("3 X", hud.combo.comboText.text);
        // Nothing is scored while the combo is still running.
        Assert.Equal(0, hud.score.GetScore());

        // Two seconds without a hit let the combo lapse.
        EngineHost.Run(2f);

        Assert.Equal(0, player.combat.Combo.ComboCount);
        Assert.Equal(string.Empty, hud.combo.comboText.text);
        // The lapsed combo banks 30 per hit: 3 × 30 = 90.
        Assert.Equal(3 * 30, hud.score.GetScore());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HoldingAttackChargesADashThatKnocksEnemiesBackAndLettingGoEarlyCancelsIt()
    {
        // At 6 units a plain punch cannot reach, so only the dash can land.
        ThugBrain target = Start(6f);

        GameplayScene.Button("Attack", true);
        EngineHost.Run(1f);
        Assert.IsType<PlayerChargingState>(player.CurrentState);
        GameplayScene.Button("Attack", false);
        EngineHost.Run(0.5f);
        // Letting go after one second cancels the charge without a hit.
        Assert.IsType<PlayerMoveState>(player.CurrentState);
        Assert.Equal(1000f, target.life);

        GameplayScene.Button("Attack", true);
        // Held 3.6 seconds the charge completes, and release starts the dash.
        EngineHost.Run(3.6f);
        GameplayScene.Button("Attack", false);
        Assert.IsType<PlayerChargeState>(player.CurrentState);
        EngineHost.Run(0.3f);

        // The dash deals 30 and knocks the target back.
        Assert.Equal(970f, target.life);
        Assert.IsType<EnemyKnockBack>(target.CurrentState);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DodgingLeavesObrotraUntouchableAndAttackingMidDodgeFlipKicks()
    {
        ThugBrain target = Start(3f);
        // A tutorial tip that closes once OBROTRA dodges
        GameObject tip = MenuFixtures.RegisterPopup("Tutorial Dodge Popup", typeof(InfoPopup));
        tip.GetComponent<InfoPopup>().unpauseOnClose = false;
        // Watches for the joystick and an action button pressed together.
        EnemyFixtures.Child(tip, "Hole", typeof(TutorialHolePlayerInputObserver)).GetComponent<TutorialHolePlayerInputObserver>().ObserveWhichEvent = TutorialHolePlayerInputObserver.ObserveEvent.Event_JoystickAndActionButtonsPressed;
        MonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Dodge Popup", string.Empty, string.Empty, null, null);

        // The joystick is held for a frame so that it counts as pressed when Action is tapped.
        EngineHost.SetAxis("Horizontal", 0.5f);
        EngineHost.Step(Frame);
        GameplayScene.Tap("Action");
        EngineHost.SetAxis("Horizontal", 0f);

        Assert.IsType<PlayerDodgeState>(player.CurrentState);
        // Dodging closes the tip.
        Assert.Null(MenuFixtures.OpenPopupName());
        // A hit during the dodge does not take him out of it.
        player.OnHit(CanDamageID.ID.Enemy, 10f, DamageType.NORMAL, 0f, null);
        Assert.IsType<PlayerDodgeState>(player.CurrentState);

        GameplayScene.Tap("Attack");
        Assert.IsType<PlayerDodgeAttackState>(player.CurrentState);
        EngineHost.Run(0.3f);

        // A flip kick lands as a normal hit after its own (EnemyBase.TakeDamage), so at least one punch's worth
        Assert.True(target.life <= 990f);
        // One second after the flip kick he is back to moving.
        EngineHost.Run(1f);
        Assert.IsType<PlayerMoveState>(player.CurrentState);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ASwappedInWeaponHitsWithItsDamageUntilItsDurabilityBreaksIt()
    {
        ThugBrain target = Start(3f, "FRYING PAN");

        // Swap brings the equipped weapon to hand.
        Tap("Swap", 0.2f);
        Assert.Equal("FRYING PAN", player.weaponManager.CurrentWeapon.weaponName);
        Tap("Attack", 0.6f);
        // The frying pan hits for 12: 1000 → 988, and its durability drops from 10 to 9.
        Assert.Equal(988f, target.life);
        Assert.Equal(9, player.weaponManager.CurrentWeapon.CurrentWeaponDurability);

        // Nine more hits use up the remaining durability, ten in all.
        for (int hit = 2; hit <= 10; hit++)
        {
            Tap("Attack", 0.6f);
        }

        // At zero durability the weapon breaks and leaves his hand.
        Assert.Null(player.weaponManager.CurrentWeapon);
        float life = target.life;
        Tap("Attack", 0.6f);
        // Bare-handed he hits for 10 again.
        Assert.Equal(life - 10f, target.life);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AThrownWeaponHitsOnlyTheFirstEnemyInItsLane()
    {
        ThugBrain target = Start(5f, "BRICK");
        // Held still too, or it goes on with its entry fall to a random spot, maybe between OBROTRA and the target
        ThugBrain behind = (ThugBrain)gm.SwarmManager.Waves[0].Enemies[1];
        behind.IdleState.idleTime = 100f;
        behind.isActive = true;
        behind.StateMachine.ChangeState<EnemyIdleState>();
        behind.life = 1000f;
        // At x 8, in the same lane three units past the target.
        behind.transform.position = new Vector3(8f, 0f, 0f);

        Tap("Swap", 0.2f);
        Tap("Attack", 1f);

        // The brick hits for 14 and stops at the first enemy, leaving the one behind at 1000.
        Assert.Equal(1000f - 14f, target.life);
        Assert.Equal(1000f, behind.life);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AFullBeastBarTurnsObrotraIntoTheBeastUntilTheBarRunsOut()
    {
        Start(3f);

        gm.UIManager.gameplayPanel.healthAndBeast.UpdateBeastBar(100f);
        // A full bar pauses the game for the change.
        Assert.True(GamePlayManager.GameIsPaused);
        EngineHost.Run(1.5f);

        // After 1.5 seconds the beast is the active player and OBROTRA is hidden.
        Assert.IsType<Beast>(gm.PlayerManager.Player);
        Assert.True(gm.PlayerManager.Player.isActive);
        Assert.False(player.gameObject.activeSelf);
        Assert.False(GamePlayManager.GameIsPaused);

        // 8.5 more seconds let the bar run out.
        EngineHost.Run(8.5f);

        Assert.Same(player, gm.PlayerManager.Player);
        Assert.True(player.gameObject.activeSelf);
        Assert.False(PlayerManager.IsTransformationOn);
        // His weapon hands are shown again.
        Assert.True(player.weaponManager.rightHand.gameObject.activeSelf);
        Assert.True(player.weaponManager.leftHand.enabled);
        float x = player.transform.position.x;
        // Half a second right proves he takes input again.
        EngineHost.SetAxis("Horizontal", 1f);
        EngineHost.Run(0.5f);
        EngineHost.SetAxis("Horizontal", 0f);
        Assert.True(player.transform.position.x > x);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnObrotraTheSceneAlreadyHoldsIsTheOneWhoTurnsIntoTheBeast()
    {
        BootTests.BootFresh();
        Player placed = null;
        // The extras callback places an OBROTRA in the scene as it loads.
        gm = GameplayScene.Load("Lab_Round_2", extras => placed = Object.Instantiate(Resources.Load<Player>("Prefabs/Playerforms/OBROTRA")));
        // The player manager takes the placed OBROTRA instead of making another.
        Assert.Same(placed, gm.PlayerManager.Player);

        gm.UIManager.gameplayPanel.healthAndBeast.UpdateBeastBar(100f);
        EngineHost.Run(1.5f);

        Assert.IsType<Beast>(gm.PlayerManager.Player);
        Assert.False(placed.gameObject.activeSelf);
        EngineHost.Run(8.5f);
        // He is the one brought back when the beast ends.
        Assert.Same(placed, gm.PlayerManager.Player);
        Assert.False(PlayerManager.IsTransformationOn);
        Assert.Empty(EngineHost.Exceptions);
    }
}
