/*
 * A ten-second melee weapon dealing DWARF hits; unlike the other overrides shown, its
 * OnDurationEnd also calls the base and so raises the ability-finished event.
 */
using UnityEngine;

public class TheDwarfMaker : SpecialWeapons
{
	private void Start()
	{
		weaponDuration = 10;
	}

	private void OnEnable()
	{
		// Re-enabling the object mid-use restores the attack animation flag.
		if (isActive && !isUsed && animator.isInitialized && animator.isActiveAndEnabled)
		{
            animator.SetBool(Attack, true);
		}
	}

	public override void OnSpecialWeaponStateStart()
	{
		animator.SetBool(Attack, true);
		isActive = true;
		DecreaseCharges(true);
	}

	public override void OnSpecialWeaponAttack()
	{
		player.combat.MeleeAttack(DamageType.DWARF);
	}

	protected override void OnDurationEnd()
	{
		animator.SetBool(Attack, false);
		isActive = false;
		ChargesCheck();
		base.OnDurationEnd();
	}
}
