/*
 * An electric melee weapon: starting the state shows the effects and spends a charge when at least
 * one remains, attacks are ELECTRICITY melee hits, and after ten seconds the effects go off.
 */
using UnityEngine;

public class Lightsaver : SpecialWeapons
{
	private void Start()
	{
		weaponDuration = 10;

	}
    public override void OnSpecialWeaponStateStart()
    {
		SetFXActive(true);
		isActive = true;
		if (weaponCharges >= 1)
		DecreaseCharges(true);
	}

    public override void OnSpecialWeaponAttack()
    {
		player.combat.MeleeAttack(DamageType.ELECTRICITY);
	}

    protected override void OnDurationEnd()
    {
		SetFXActive(false);
		isActive = false;
		ChargesCheck();

	}

	private void SetFXActive(bool state)
	{
		weaponFX.SetActive(state);
		animator.enabled = state;
	}
}
