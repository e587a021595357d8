/*
 * A thrown fist that carries the enemies it hits and destroys them when the throw ends. Starting
 * the state records the parent, spends a charge and shows effects after 0.75 seconds; the attack
 * call detaches the fist and throws it through ThrowingWeapon. OnStateEnd runs on the
 * ThrowingWeapon reset event, subscribed while enabled, or after Deactivate's delay; it kills
 * carried enemies, restores an unused fist and unequips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JetFister : SpecialWeapons {

    private const float FX_DELAY = .75f;
    private const string jetAnimation = "Activate";
	
	public GameObject shadowFX;
    public ThrowingWeapon weaponThrow;
	/// <summary>
	/// Enemies already hit; the Contains check makes each one take the hit and get parented only
	/// once per throw.
	/// </summary>
	private List<EnemyBase> hittedEnemies = new List<EnemyBase>();

	private float deactivationDelay = 1;
	private Transform initialTransform;

	protected override void Awake()
	{
		hittedEnemies = new List<EnemyBase>();
		base.Awake();
	}

	private void OnEnable()
    {
        weaponThrow.ThwrowableWeaponReseted += OnStateEnd;
    }
	
	private void Start()
	{
		attackDuration = 1;
		weaponDuration = 0.1f;
		skipAttackAnimation = true;
	}

	private void OnDisable()
    {
		ActivateFX(false);

        weaponThrow.ThwrowableWeaponReseted -= OnStateEnd;

    }

    public override void RangedWeaponCollision(EnemyBase enemy, IDamageable damageable)
	{
		if (!hittedEnemies.Contains(enemy))
		{
			hittedEnemies.Add(enemy);
			// Parenting the enemy to the fist makes it travel with the throw until OnStateEnd
			// destroys it.
			enemy.transform.SetParent(transform);
			
			damageable.OnHit(_ownerId, 0, DamageType.JETFISTER, 0);
		}
	}
	
    public override void OnSpecialWeaponStateStart() 
    {
		initialTransform = transform.parent;
        player.PlayerAnimator.SetTrigger("JetFister");
        isActive = true;
        DecreaseCharges(true);

		StartCoroutine(StartFX());
	}

    public override void OnStateEnd()
    {
        ActivateFX(false);

        if (hittedEnemies != null)
        {
            for (int i = 0; i < hittedEnemies.Count; i++)
            {
                if (hittedEnemies[i] != null)
                {
                    hittedEnemies[i].Kill();
                    Object.Destroy(hittedEnemies[i].gameObject);
                }
            }

            hittedEnemies.Clear();
        }

		// Only an unused fist is returned to its recorded parent with a reset local transform.
		if (!isUsed)
		{
			transform.SetParent(initialTransform);
			animator.SetBool(jetAnimation, false);

			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
		}

        weaponThrow.isActive = false;
        isActive = false;

        ChargesCheck();
        transform.gameObject.SetActive(false);
        Eve.TriggerEvent(new E_UnEquipWeapons());
    }

	public override void Deactivate()
	{
		// While active, ending waits deactivationDelay seconds and then runs OnStateEnd instead of
		// simply hiding the object.
		if (isActive)
			StartCoroutine(DeactivationDelay(deactivationDelay));
		else
			base.Deactivate();
	}

    public override void OnSpecialWeaponAttack() 
	{
		var direction = Vector3.right;
		float y = 1;
		// Any facing other than exactly right counts as left; y = -1 then mirrors the sprite
		// vertically after the 90 degree turn.
		if (player.Direction != Vector3.right)
		{
			direction = Vector3.left;
			y = -1;
		}


		transform.SetParent(null);
		
		animator.SetBool(jetAnimation, true);

		weaponThrow.ThrowWeapon(direction, transform.position, player.transform.position);

		transform.Rotate(new Vector3(-transform.rotation.eulerAngles.x, -transform.rotation.eulerAngles.y, -transform.rotation.eulerAngles.z));
		transform.Rotate(new Vector3(0, 0, 90) );

		transform.localScale = new Vector3(1, y, 1);
			
	}

	private void ActivateFX(bool state)
	{
		weaponFX.SetActive(state);
		shadowFX.SetActive(state);
	}

	private IEnumerator DeactivationDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		OnStateEnd();
	}

	private IEnumerator StartFX()
	{
		yield return new WaitForSeconds(FX_DELAY);
		ActivateFX(true);
	}
}
