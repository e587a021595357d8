/*
 * Round 6 controller: the round begins with a crate and a hidden clone. Breaking the crate shows
 * the clone, unsubscribes, and raises GAME_STARTED after delayAfterBreak seconds. SkipIntro
 * instead removes the crate from the swarm's active entities and swaps the crate for the clone at
 * once. IntroStarted activates the gameplay panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerRound6 : RoundStateBase
{
    public WeaponXCrate weaponXCrate;
    public OBROTRACloneBrain obrotraClone;

    public float delayAfterBreak = 1;

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);
        weaponXCrate.Init(gameplayManager);
        // The clone is initialized with a null second argument, then kept hidden until the crate
        // breaks or the intro is skipped.
        obrotraClone.Init(gameplayManager, null);
        obrotraClone.gameObject.SetActive(false);

        weaponXCrate.OnWeaponXCrateBreak += WeaponXCrate_OnWeaponXCrateBreak;
    }

    public void SkipIntro()
    {
        if (gameplayManager.SwarmManager.ActiveEntities.Contains(weaponXCrate))
            gameplayManager.SwarmManager.ActiveEntities.Remove(weaponXCrate);
        weaponXCrate.gameObject.SetActive(false);
        obrotraClone.gameObject.SetActive(true);
    }

    protected override void IntroStarted()
    {
        gameplayManager.UIManager.gameplayPanel.Activate(true);
    }

    protected override void GameStarted()
    {}

    protected override void AllEnemiesDied()
    {}

    protected override void PreComplete()
    {}

    protected override void GameCompleted()
    {}

    protected override void GameLost()
    {}

    protected override void DialogWithIDCompleted(string dialogID)
    {}

    protected override void BossDied(BossBase boss)
    {}

    void WeaponXCrate_OnWeaponXCrateBreak(Vector3 position)
    {
        obrotraClone.gameObject.SetActive(true);
        StartCoroutine(StartRound(delayAfterBreak));
        // Unsubscribing after the first break stops a repeated break event from starting the round
        // twice.
        weaponXCrate.OnWeaponXCrateBreak -= WeaponXCrate_OnWeaponXCrateBreak;
    }

    IEnumerator StartRound(float delay)
    {
        yield return new WaitForSeconds(delay);
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }

}
