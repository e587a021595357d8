/*
 * One running cat that enters from a random side of the camera bounds at the player's height,
 * walks straight across and damages the player on contact. Each activation switches it off again
 * after disableTime seconds. CatArmyManager calls Init once and StartArmy for each run.
 */
using UnityEngine;
using System.Collections;

public class CatArmy : MonoBehaviour, ICanDamage
{
	public float _damageValue = 5;
	public CanDamageID.ID _ownerId;
	public DamageType _damageType;

	public float disableTime = 8;

	private bool startMoving;
	private float speed;
	private Vector3 dir;

	private GamePlayManager gamePlayManager;

	public DamageType DamageType { get { return this._damageType; } }
	public CanDamageID.ID ownerId { get { return this._ownerId; } }
	public float DamageValue { get { return this._damageValue; } }

	void OnEnable()
	{
		// Each enable starts the countdown; calling StartArmy while the object is already active
		// starts no new one, so the earlier countdown still applies.
		StartCoroutine(DisableArmy(disableTime));
	}

    void OnDisable()
    {
        // Clears movement and restores a right-facing scale so the next StartArmy begins from a
        // known state.
        startMoving = false;
        var scale = transform.localScale;
        scale.x = 1;
        transform.localScale = scale;
    }

	void Update()
	{
		if(startMoving)
        {
			AIHelper.MoveTowards (transform, transform.position + dir, Time.deltaTime, speed);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// The height check uses the player's position from the gameplay manager rather than the
		// collider's, and the cat keeps running after a hit.
		if(other.tag == "Player" && AIHelper.CheckYAxis(gamePlayManager.PlayerManager.Player.transform.position, transform.position, 2.5f))
		{
			var damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
			if(damageable != null)
			{
				damageable.OnHit(_ownerId, _damageValue, _damageType, 0, null);
			}
		}
	}

	public void Init(GamePlayManager gamePlayManager)
	{
		this.gamePlayManager = gamePlayManager;
	}

	public void StartArmy(float Speed)
	{
		gameObject.SetActive(true);

		Vector3 pos = Vector3.zero;
        Vector3 scale = transform.localScale;
        speed = Speed;
		// The int overload excludes the upper bound, so this is a 50/50 pick: the left edge
		// walking right with normal scale, or the right edge walking left with x scale flipped to
		// -1.
		if(Random.Range(0, 2) == 0)
        {
			pos.x = this.gamePlayManager.CameraManager.CameraFollow.Min.x;
			dir = Vector3.right;
			scale.x = 1;
		}
        else
        {
			pos.x = this.gamePlayManager.CameraManager.CameraFollow.Max.x;
			dir = Vector3.left;
			scale.x = -1;
		}
        transform.localScale = scale;
		transform.position = new Vector2(pos.x, gamePlayManager.PlayerManager.Player.transform.position.y);

		startMoving = true;
	}

	private IEnumerator DisableArmy (float time) 
	{
		yield return new WaitForSeconds (time);
		this.gameObject.SetActive (false);
	}
}
