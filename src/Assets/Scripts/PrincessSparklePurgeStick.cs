/*
 * A held rainbow beam that damages enemies touching its trigger. Update runs a small state
 * machine: ACTIVATING shows the rainbow after half a second, ACTIVE counts time, spends a charge
 * about each second and ends after attackDuration, and DEACTIVATING hides the rainbow after 0.2
 * seconds. Starting the state enters ACTIVATING; ending it or disabling the object enters
 * DEACTIVATING.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrincessSparklePurgeStick : SpecialWeapons
{
	private enum WeaponState
	{
		NONE,
		ACTIVATING,
		ACTIVE,
		DEACTIVATING
	}

	private const string finished = "Finished";

	private const float DELAY_PURGE_START = 0.5f;
	private const float DELAY_PURGE_STOP = 0.2f;


	private const float duration = 3;

	public GameObject rainbowStart;
	public GameObject rainbowMiddle;
	public List<Animator> rainbowTiles;

    private WeaponState state;

	private float damageTimer;
	/// <summary>
	/// Per-collider time accumulated since that collider's last hit; damageTimer is only scratch
	/// space for it.
	/// </summary>
	private Dictionary<Collider2D, float> damageTimers = new Dictionary<Collider2D, float>();

	private float activationTimer;
	public float damageRate = 0.1f;
	private float elapsedTime;
	
	private void Start()
	{
		attackDuration = weaponDuration = 3f;
		skipAttackAnimation = true;
		buttonDepedant = true;

	}

	protected override void Update()
	{
		switch (state)
		{
			case WeaponState.ACTIVATING:
				activationTimer += Time.deltaTime;

				if (activationTimer > DELAY_PURGE_START)
				{
					rainbowStart.SetActive(true);
					rainbowMiddle.SetActive(true);

					state = WeaponState.ACTIVE;
					activationTimer = 0;
					elapsedTime = Time.time;
				}
				break;

			case WeaponState.ACTIVE:
				timer += Time.deltaTime;

				// Spends another charge about once per second of the ACTIVE phase, on top of the
				// one spent on start.
				if (Time.time - elapsedTime > 1)
				{
					DecreaseCharges(true);
					elapsedTime = Time.time;
				}

				if (timer > attackDuration)
					OnSpecialWeaponStateEnd();
				break;

			case WeaponState.DEACTIVATING:
				activationTimer += Time.deltaTime;

				if (activationTimer > DELAY_PURGE_STOP)
				{
					rainbowStart.SetActive(false);
					rainbowMiddle.SetActive(false);
					player.PlayerAnimator.SetBool("Rainbow", false);
					activationTimer = 0;
					state = WeaponState.NONE;
				}
				break;
		}
	}

	private void OnDisable()
	{
		for (var i = 0; i < rainbowTiles.Count; i++)
		{
			rainbowTiles[i].SetTrigger(finished);
		}

		isActive = false;
		rainbowStart.SetActive(false);
		rainbowMiddle.SetActive(false);
		if (player != null)
			player.PlayerAnimator.SetBool("Rainbow", false);

		state = WeaponState.DEACTIVATING;
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (state == WeaponState.ACTIVE)
		{
			// TryGetValue leaves 0 for a new collider, so each starts its own count; at 60 frames
			// per second an enemy is hit roughly every six or seven frames, once its total passes
			// damageRate 0.1.
			damageTimers.TryGetValue(other, out damageTimer);
			damageTimer += Time.deltaTime;
			damageTimers[other] = damageTimer;


			if (other != null && other.tag == "Enemy" && damageTimer > damageRate)
			{
				var damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
				if (damageable != null)
					damageable.OnHit(_ownerId, weaponDamage, DamageType.NORMAL, 0);

				damageTimers[other] = 0;
			}
		}
	}

	public override void OnSpecialWeaponStateStart()
	{
		player.PlayerAnimator.SetBool("Rainbow", true);
		state = WeaponState.ACTIVATING;
		isActive = true;
		DecreaseCharges(true);
		activationTimer = 0;
	}

	public override void OnSpecialWeaponStateEnd()
	{

		// isUsed is set here only when ACTIVE time exceeded three seconds; the charge check can
		// also set it.
		if (timer > duration)
			isUsed = true;
		
		ChargesCheck();

		isActive = false;
		
		for (var i = 0; i < rainbowTiles.Count; i++)
			rainbowTiles[i].SetTrigger(finished);

		state = WeaponState.DEACTIVATING;
		
	}
}
