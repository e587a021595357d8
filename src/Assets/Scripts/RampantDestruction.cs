/*
 * Stuns enemies across the screen and vibrates the device. The attack call stamps the start time
 * and stuns; the overriding Update, which replaces the base duration timer, vibrates each frame
 * for two seconds after that, then clears isActive and checks charges.
 */
using UnityEngine;

public class RampantDestruction : SpecialWeapons
{
	private float startTime;

	private void Start()
	{
		weaponDuration = 2f;
	}

    protected override void Update()
    {
		if (!isDodgePaused && isActive)
		{
			if (Time.time - startTime < 2)
            {
				Handheld.Vibrate();
            }
			else
			{
				isActive = false;
				ChargesCheck();
			}
		}
    }

	public override void OnSpecialWeaponStateStart()
	{
		isActive = true;
		DecreaseCharges(true);
	}

	public override void OnSpecialWeaponAttack()
	{
		startTime = Time.time;
		StunEnemiesOnScreen();
	}

	private void StunEnemiesOnScreen()
	{
		for (var i = 0; i < gameplayManager.SwarmManager.ActiveEntities.Count; i++)
		{
			var enemy = gameplayManager.SwarmManager.ActiveEntities[i] as EnemyBase;
			if (enemy != null)
			{
			// Only the horizontal bounds are tested, so any enemy within the player's x range is
			// stunned whatever its height.
			if (enemy.transform.position.x < gameplayManager.ActiveArea.PlayerBounds.max.x)
				{
				if (enemy.transform.position.x > gameplayManager.ActiveArea.PlayerBounds.min.x)
					{
						var damageable = enemy.GetComponent(typeof(IDamageable)) as IDamageable;
						if (damageable != null)
						{
							enemy.specialBehavior.StunState.stunTime = 6;
							damageable.OnHit(_ownerId, weaponDamage, DamageType.STUN, 0);
						}
					}
				}
			}
		}
	}
}
