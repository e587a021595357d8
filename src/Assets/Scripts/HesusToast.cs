/*
 * Throws an item that rises and swells, then hits every active enemy inside the player bounds.
 * Starting the state pauses the game, spends a charge and disables the ThrowingWeapon; the attack
 * call detaches the object and sets isActive so Update can raise it. When the rise ends, DoRapture
 * unpauses, deals the hits, unequips and ends the duration, then restores the parent and throwing
 * a frame later.
 */
using UnityEngine;
using System.Collections;

public class HesusToast : SpecialWeapons
{
	private const string playAnim = "Play";

	/// <summary>
	/// Static, so shared by all instances: after one toast finishes, any instance enabled later is
	/// marked used, until an instance is destroyed and clears it.
	/// </summary>
	private static bool oneTimeCompleted = false;

	public AudioClip hesus;
	private ThrowingWeapon throwingWeapon;

	private float _y;
	private float _increment;

	private Vector3 throwDirection;

	public Transform _parent;

	protected override void Awake()
	{
		throwingWeapon = GetComponent<ThrowingWeapon>();
		base.Awake();
	}

	private void OnEnable()
	{
		if (oneTimeCompleted)
			isUsed = true;

		// Undoes the growth applied in Update.
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	private void Start()
	{
		attackDuration = 1.4f;
		weaponDuration = 1;
		skipAttackAnimation = true;
	}

	private void OnDestroy()
	{
		if (oneTimeCompleted)
			oneTimeCompleted = false;
	}

	protected override void Update()
	{
		if (!oneTimeCompleted && !isDodgePaused && isActive)
		{
			// Driven by frames rather than time: _increment grows 0.1 per frame, so over about ten
			// frames the object rises by 0.1+0.2+…+1.0 ≈ 5.5 units and its scale is multiplied by
			// 1.01, 1.02 … 1.1, roughly 1.7 times overall.
			if (_increment < 1)
			{
				_increment += 0.10f;

				_y += _increment;

				transform.localScale *= 1 + (_increment / 10);
				transform.position = new Vector3(transform.position.x, _y);
			}
			else
			{
				isActive = false;
				oneTimeCompleted = true;
				StartCoroutine(DoRapture());
			}
		}
	}

	public override void OnSpecialWeaponStateStart()
	{
		Eve.TriggerEvent(new E_GameIsPaused(true, true));
		DecreaseCharges();
		player.PlayerAnimator.SetTrigger("ThrowReverseWeapon");
		throwingWeapon.enabled = false;
		ChargesCheck();
	}

	public override void OnSpecialWeaponAttack()
	{
		_parent = transform.parent;
		transform.SetParent(null);
		_y = transform.position.y;
		transform.rotation = Quaternion.identity;

		animator.SetBool(playAnim, true);
		isActive = true;
	}

	private void UnleashRapture()
	{
		for (var i = 0; i < gameplayManager.SwarmManager.ActiveEntities.Count; i++)
		{
			var enemy = gameplayManager.SwarmManager.ActiveEntities[i] as EnemyBase;
			if (enemy != null && enemy.isActive)
			{
				if (enemy.transform.position.x > gameplayManager.ActiveArea.PlayerBounds.min.x)
				{
					if (enemy.transform.position.x < gameplayManager.ActiveArea.PlayerBounds.max.x)
					{
						if (enemy.transform.position.y > gameplayManager.ActiveArea.PlayerBounds.min.y)
						{
							if (enemy.transform.position.y < gameplayManager.ActiveArea.PlayerBounds.max.y)
							{
								var damageable = enemy.GetComponent(typeof(IDamageable)) as IDamageable;
								if (damageable != null)
									damageable.OnHit(_ownerId, 0, DamageType.RAPTURE, 0);
							}
						}
					}
				}
			}
		}
	}

	private void Reset()
	{
		transform.SetParent(_parent);
		animator.SetBool(playAnim, false);
		throwingWeapon.enabled = true;
	}

	private IEnumerator DoRapture()
	{
		yield return new WaitForSeconds(1);
		Eve.TriggerEvent(new E_GameIsPaused(false, true));
		UnleashRapture();
		yield return new WaitForSeconds(1);
		isActive = false;
		Eve.TriggerEvent(new E_UnEquipWeapons());
		OnDurationEnd();

		yield return new WaitForEndOfFrame();
		Reset();
		ChargesCheck();

	}
}
