/*
 * A hazard placed by EnvelopeLauncher. Init caches components, remembers the parent and start
 * position and hides it, and Activate shows it at a drop point. ActivateFire enables its collider
 * for duration seconds; DisableAfter then plays the Disable animation and returns it to its start.
 * While the collider is on, it damages a player standing in it at a fixed rate.
 */
using UnityEngine;
using System.Collections;

public class Envelope : MonoBehaviour, ICanDamage
{
    public float _damageValue = 5;
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;

    public float duration = 0f;
    public float damageRate = .3f;

    private CircleCollider2D circleCollider;
    private float startTime;
    private Transform parentTransform;
    private Vector3 initialPosition;
    private Animator animator;

    private const string disableAnimatorParameter = "Disable";
    public DamageType DamageType { get { return this._damageType; } }
    public CanDamageID.ID ownerId { get { return this._ownerId; } }
    public float DamageValue { get { return this._damageValue; } }
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Entering restarts the rate timer, so the first hit comes damageRate seconds after
            // contact rather than at once.
            startTime = Time.time;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // With damageRate 0.3 and entry at 10.0 s, hits land on the first physics steps at or
            // after 10.3 s, 10.6 s and so on while the player stays.
            if ((Time.time - startTime) >= damageRate)
            {
                var damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null)
                {
                    damageable.OnHit(_ownerId, _damageValue, _damageType, 0, null);
                    startTime = Time.time;
                }
            }
        }
    }

    public void Init()
    {
        circleCollider = GetComponent<CircleCollider2D>();
        animator = GetComponent<Animator>();
        parentTransform = transform.parent;
        initialPosition = transform.position;
        this.gameObject.SetActive(false);
    }

    public void Activate(Vector3 position)
    {
        transform.position = position;
        Quaternion rotation = transform.rotation;
        // Clears any rotation left from a previous use.
        rotation.eulerAngles = Vector3.zero;
        transform.rotation = rotation;
        gameObject.SetActive(true);
    }

    private void ActivateFire()
    {
        circleCollider.enabled = true;
        StartCoroutine(DisableAfter(this.duration));
    }

    private IEnumerator DisableAfter(float duration)
    {
        yield return new WaitForSeconds(duration);
        animator.SetTrigger(disableAnimatorParameter);
        circleCollider.enabled = false;
        // Going back to the stored parent and position before deactivating means the next Activate
        // starts from the same place.
        transform.SetParent(parentTransform);
        transform.position = initialPosition;
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
    }
}
