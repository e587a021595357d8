/*
 * Pushes enemies ahead of the player: starting sets the animator flag and spends a charge, the
 * attack shows the effect and sends PUSH hits, and after one second OnDurationEnd undoes it.
 */
using UnityEngine;

public class SonicScrewer : SpecialWeapons{
	

	private void Start()
	{
		weaponDuration = 1;
		attackDuration = weaponDuration;
		skipAttackAnimation = true;
	}
    public override void OnSpecialWeaponStateStart() 
    {
		
		player.PlayerAnimator.SetBool("Sonic Screwer", true);
		isActive = true;
		DecreaseCharges(true);
	}

    public override void OnSpecialWeaponAttack() 
	{
		weaponFX.SetActive(true);
		PushEnemies();
	}

    protected override void OnDurationEnd()
    {
		isActive = false;
		weaponFX.SetActive(false);
		player.PlayerAnimator.SetBool("Sonic Screwer", false);
		ChargesCheck();
	}

	private void PushEnemies()
	{
		for (int i = 0; i < gameplayManager.SwarmManager.ActiveEntities.Count; i++)
		{
			var enemyTransform = gameplayManager.SwarmManager.ActiveEntities[i];
			if (enemyTransform != null)
			{
				// Ahead means strictly past the player's x in the facing direction; an enemy at
				// the same x, or a facing that is neither exactly right nor left, gets no push.
				if (player.Direction == Vector3.right && enemyTransform.transform.position.x > player.transform.position.x ||
					player.Direction == Vector3.left && enemyTransform.transform.position.x < player.transform.position.x)
				{
					var damageable = enemyTransform.GetComponent(typeof(IDamageable)) as IDamageable;
					if (damageable != null)
					{
						damageable.OnHit(_ownerId, weaponDamage, DamageType.PUSH, 0);
					}
				}
			}
		}
	}
}
