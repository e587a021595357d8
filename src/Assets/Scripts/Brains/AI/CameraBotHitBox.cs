/*
 * A trigger hitbox that damages the player. Init caches the Collider2D and disables it, and
 * Activate and ActiveGameObject switch the collider or the whole object on and off. On trigger
 * entry, while the game is not paused, it hits a Player-tagged collider that passes the 2.5 y-axis
 * check, calling its IDamageable with this component's owner, damage value and type.
 */
using UnityEngine;

public class CameraBotDamage : MonoBehaviour, ICanDamage
{    

    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5f;

    private Collider2D myCollider;

    #region ICanDamage implementation

    public DamageType DamageType
    {
        get
        {
            return _damageType;
        }
    }

    public CanDamageID.ID ownerId
    {
        get
        {
            return _ownerId;
        }
    }

    public float DamageValue
    {
        get
        {
            return _damageValue;
        }
    }
    #endregion

    /// <summary>
    /// Must be called before Activate, which uses the cached collider.
    /// </summary>
    public void Init()
    {
        myCollider = GetComponent<Collider2D>();
        myCollider.enabled = false;
    }

    public void Activate(bool activate)
    {
        myCollider.enabled = activate;
    }

    public void ActiveGameObject(bool activate)
    {
        this.gameObject.SetActive(activate);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (GamePlayManager.GameIsPaused == false)
        {
            if (other.tag == "Player" && AIHelper.CheckYAxis(this.transform.position, other.transform.position, 2.5f))
            {
                IDamageable useObject = other.GetComponent(typeof(IDamageable)) as IDamageable;
                if (useObject != null)
                {
                    useObject.OnHit(_ownerId, _damageValue, _damageType, 0f, null);
                }
            }
        }
    }
}
