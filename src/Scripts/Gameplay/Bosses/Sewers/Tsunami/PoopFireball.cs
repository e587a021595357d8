/*
 * Runs a projectile that, when activated, detaches from its parent, lines up with the player's
 * height and flies left at a fixed speed. It stops when it passes offset units beyond the camera's
 * left edge or hits the player. Either way it returns to the position it had in Awake and
 * deactivates, ready for the launcher to reuse. A hit needs the Player tag and a passing
 * AIHelper.CheckYAxis check with 2.5.
 */
using UnityEngine;

public class PoopFireball : MonoBehaviour, ICanDamage {

	public CanDamageID.ID _ownerId = CanDamageID.ID.UNIDENTIFIED;
	public DamageType _damageType;
    public float damage = 10f;
	float speed = 15f;
	float offset = 5f;

	Vector3 initialPosition;
	GamePlayManager gameplayManager;

    public DamageType DamageType {
        get {
            return _damageType;
        }

        set {
            _damageType = value;
        }
    }

    public CanDamageID.ID ownerId {
        get {
            return _ownerId;
        }
    }

    public float DamageValue {
        get {
            return damage;
        }
    }

	void Awake ()
	{
		// The reset point is stored as a world position taken in Awake.
		initialPosition = transform.position;
	}

	void Update ()
	{
        if (!GamePlayManager.GameIsPaused) {
            
			// With offset 5 and a camera left edge at x = -20, the fireball keeps moving until x
			// passes -25.
			if (transform.position.x > gameplayManager.ActiveArea.CameraBounds.min.x - offset) {
				// The target is always one unit left of the current position, so the fireball
				// heads straight left.
				AIHelper.MoveTowards (transform, transform.position + Vector3.left, Time.deltaTime, speed);
			} else {
				Reset ();
			}
		}
	}

	public void Init (GamePlayManager gameplayManager)
	{
		this.gameplayManager = gameplayManager;
	}

	public void ActivateFireball ()
	{
       gameObject.SetActive (true);
      
		// Detaching makes the fireball's path independent of the launcher's movement. Reset does
		// not reparent it.
		transform.SetParent (null);
      
		Vector2 position = (Vector2)transform.position;
                // Only y changes, and x stays where it was. Going through Vector2 sets z to 0.
                position.y = gameplayManager.PlayerManager.Player.transform.position.y;
     
		transform.position = position;
	}

	void Reset ()
	{
		transform.position = initialPosition;
		gameObject.SetActive (false);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
        if (other.tag == "Player" && AIHelper.CheckYAxis (transform.position, gameplayManager.PlayerManager.Player.transform.position, 2.5f)) {
			IDamageable iDamageable = other.GetComponent (typeof(IDamageable)) as IDamageable;
            
			if (iDamageable != null) {
				iDamageable.OnHit (_ownerId, damage, _damageType, 0f, null);
				Reset ();
			}
		}
	}
}
