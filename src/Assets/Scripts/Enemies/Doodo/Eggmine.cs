/*
 * A mine that, on player contact, plays its explode animation and runs a mission check. It then
 * damages everything damageable within radius and destroys itself. Init must supply the gameplay
 * manager before BornEgg shows the egg and plays its birth animation.
 */
using UnityEngine;
using System.Collections;

public class Eggmine : MonoBehaviour, ICanDamage
{
    private const string explode = "Explode";
    private const string born = "Born";
    

    public float damage = 10;
    public float explosionTime = 3f;
    public float radius = 1;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;

    private Collider2D myCollider;
    private Animator myAnimator;

    private GamePlayManager gameplayManager;

    public DamageType DamageType { get { return this._damageType; } set { this._damageType = value; } }
    public CanDamageID.ID ownerId { get { return this._ownerId; } }
    public float DamageValue { get { return this.damage; } }


    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            myAnimator.SetTrigger(explode);
            StartCoroutine(Explode());
        }
    }

    public void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;
    }

    public void BornEgg()
    {
        gameObject.SetActive(true);
        // Reparenting under the gameplay manager keeps the egg in place, and alive, when the
        // object that spawned it moves or is destroyed.
        transform.SetParent(gameplayManager.transform);
        myAnimator.SetTrigger(born);
    }

    private IEnumerator Explode()
    {
        gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("B39");
        // Damage lands 0.15 s after contact and the object is destroyed 0.25 s later, about 0.4 s
        // in all.
        yield return new WaitForSeconds(0.15f);
        Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), radius);

        // There is no tag filter here, so any collider in the circle with an IDamageable component
        // is hit, not only the player.
        foreach (Collider2D collider in colliders)
        {
            IDamageable damageable = collider.transform.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                damageable.OnHit(_ownerId, damage, _damageType, 0, null);
            }
        }

        yield return new WaitForSeconds(.25f);
        Destroy(gameObject);
    }
}
