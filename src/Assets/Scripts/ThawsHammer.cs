/*
 * A freezing melee weapon: starting the state shows charge particles and spends a charge, attacks
 * are THAWED melee hits, and after six seconds the particles turn off.
 */
using UnityEngine;

public class ThawsHammer : SpecialWeapons
{
	public GameObject chargedParticles;

	private void Start()
	{
		weaponDuration = 6;

	}
    public override void OnSpecialWeaponStateStart()
    {
		chargedParticles.SetActive(true);
		isActive = true;
		DecreaseCharges(true);
	}

    public override void OnSpecialWeaponAttack()
    {
		player.combat.MeleeAttack(DamageType.THAWED);
	}

    protected override void OnDurationEnd()
    {
		chargedParticles.SetActive(false);
		isActive = false;
		ChargesCheck();

	}
}
