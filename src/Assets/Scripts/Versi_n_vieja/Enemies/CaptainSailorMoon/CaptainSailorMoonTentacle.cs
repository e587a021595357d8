/*
 * Ground tentacle summoned by the anime boss. While shown, it grabs the player if close enough and
 * no other tentacle of the same manager already holds them; otherwise it disappears after duration
 * seconds. GrabPlayer damages the player and places them offscreen, and ReleasePlayer brings them
 * back and frees the manager's shared flag. hasGrabbedPlayerAlready blocks a second grab by the
 * same tentacle until its deactivation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CaptainTentacle : MonoBehaviour, ICanDamage
{
    #region ICanDamage
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5;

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
    private const string Appear = "Appear";
    private const string Disapear = "Disapear";
    private const string Move = "Move";
    private const string Grab = "Grab";

    public float attackDistance = 3;
    public float duration;
    private bool grabbed;
    private float timer;
    private PlayerBase player;
    private TentacleManager tentacleManager;
    private Animator animator;
    private bool hasGrabbedPlayerAlready = false;

    private void Update()
    {
        if(!grabbed)
        {
            if (!hasGrabbedPlayerAlready && !PlayerManager.IsTransformationOn)
            {
                float distance = AIHelper.GetDistance(transform.position, player.transform.position);

                if (distance < attackDistance && !tentacleManager.playerIsGrabbed)
                {
                    grabbed = true;
                    tentacleManager.playerIsGrabbed = true;
                    animator.Play(Grab);
                }
            }

            // The timer runs only while not grabbing, so a tentacle holding the player never times
            // out.
            timer += Time.deltaTime;
            if (timer > duration)
            {
                animator.Play(Disapear);
                // The object is hidden 1.2 seconds after Disapear starts; setting
                // hasGrabbedPlayerAlready stops a grab during that wait.
                StartCoroutine(Deactivate(1.2f));
                hasGrabbedPlayerAlready = true;
                timer = 0;
            }
        }
    }

    public void Init(PlayerBase player, TentacleManager tentacleManager)
    {
        this.player = player;
        animator = GetComponent<Animator>();
        this.tentacleManager = tentacleManager;
        // Tentacles start hidden until the manager activates them.
        Activate(false);
    }

    public void Activate(bool activate)
    {
        gameObject.SetActive(activate);
    }

    public void Damage()
    {
        if (player != null)
        {
            IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                damageable.OnHit(_ownerId, _damageValue, _damageType);
            }
        }
    }

    private void GrabPlayer()
    {
        if (!PlayerManager.IsTransformationOn)
        {
            // The flag is set before the hit, so this tentacle won't start another grab.
            hasGrabbedPlayerAlready = true;
            Damage();
            player.PlaceOffscreen();
        }
    }

    /// <summary>
    /// Clearing playerIsGrabbed lets any tentacle of this manager grab again.
    /// </summary>
    private void ReleasePlayer()
    {
        grabbed = false;
        player.PlaceOnscreen();
        tentacleManager.playerIsGrabbed = false;
    }

    private IEnumerator Deactivate(float time)
    {
        yield return new WaitForSeconds(time);
        Activate(false);
        // Re-arms the tentacle for its next activation.
        hasGrabbedPlayerAlready = false;
    }
}
