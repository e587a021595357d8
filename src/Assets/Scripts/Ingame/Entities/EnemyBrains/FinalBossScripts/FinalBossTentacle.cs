/*
 * A single tentacle that, once activated, waits two seconds and then each frame tries to grab the
 * player. It grabs when the player is close on the y axis and within attackDistance, no tentacle
 * in the manager holds them and no transformation is on. A grab raises OnPlayerGrab(true) and
 * plays Grab. GrabPlayer damages the player and moves them off screen, and ReleasePlayer puts them
 * back. Deactivate plays the disappear clip, hides the object after 1.2 s and raises
 * OnPlayerGrab(false).
 */
using System.Collections;
using UnityEngine;

public class FinalBossTentacle : MonoBehaviour, ICanDamage
{
    public delegate void TentacleDelegate(bool isGrabbed);
    public event TentacleDelegate OnPlayerGrab;

    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5f;
    private bool isActive;
    private float timer;
    private PlayerBase player;
    /// <summary>
    /// Default only; Init overwrites it with the manager's value.
    /// </summary>
    private float attackDistance = 3f;
    private Animator animator;
    private FinalBossTentacleManager tentacleManager;
    private float duration;
    private bool grabbed;
    private const string Appear = "Appear";
    private const string Disappear = "Disapear";
    private const string Move = "Move";
    private const string Grab = "Grab";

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

    public bool PlayerIsGrabbed
    {
        get { return grabbed; }
    }

    void Update()
    {
        // The lifetime timer halts while grabbed. ReleasePlayer also clears isActive, so the
        // tentacle does not resume counting.
        if (isActive && !grabbed)
        {
            if (!tentacleManager.PlayerIsGrabbed && !PlayerManager.IsTransformationOn && AIHelper.CheckYAxis(player.transform.position, transform.position, 2.5f))
            {
                float distance = AIHelper.GetDistance(transform.position, player.transform.position);
                if (distance < attackDistance)
                {
                    grabbed = true;
                    if (OnPlayerGrab != null)
                    {
                        OnPlayerGrab(true);
                    }                    
                    animator.Play(Grab);
                }
            }
            timer += Time.deltaTime;
            // The timer runs only after the 2 s activation delay, so with duration 5 retreat
            // starts about 7 s after Activate(true). The reset lets a later activation count from
            // zero.
            if (timer > duration)
            {
                StartCoroutine(Deactivate(1.2f));
                timer = 0;
            }
        }
    }

    public void Init(PlayerBase player, float duration, float attackDistance, FinalBossTentacleManager tentacleManager)
    {        
        animator = GetComponent<Animator>();
        this.player = player;
        this.tentacleManager = tentacleManager;
        this.duration = duration;
        this.attackDistance = attackDistance;
        // Starts hidden; Activate(true) shows it.
        gameObject.SetActive(false);
    }

    public void Activate(bool activate)
    {
        if (activate)
        {
            gameObject.SetActive(true);
            StartCoroutine(ActivateAfterDelay(2f));
        }
        else
        {
            // Only active objects start the coroutine, because Unity cannot run coroutines on an
            // inactive GameObject.
            if (gameObject.activeSelf)
            {
                StartCoroutine(Deactivate(1.2f));
            }            
        }
    }

    public void Damage()
    {
        if (player != null)
        {
            // Hits any IDamageable on the player with this tentacle's owner, value and type,
            // passing no modifier targets.
            IDamageable playerKillComponent = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (playerKillComponent != null)
            {
                playerKillComponent.OnHit(_ownerId, _damageValue, _damageType, 0, null);
            }
        }
    }

    void GrabPlayer()
    {
        // Skipped during a transformation, so a transformed player takes no damage and stays on
        // screen.
        if (PlayerManager.IsTransformationOn == false)
        {
            Damage();
            player.PlaceOffscreen();
        }
    }

    void ReleasePlayer()
    {
        grabbed = false;
        isActive = false;
        player.PlaceOnscreen();
        // Release also retracts this tentacle; Deactivate then raises OnPlayerGrab(false), so the
        // group clears its grabbed flag.
        StartCoroutine(Deactivate(1.2f));
    }

    IEnumerator ActivateAfterDelay(float time)
    {
        yield return new WaitForSeconds(time);
        isActive = true;
    }

    IEnumerator Deactivate(float time)
    {
        isActive = false;
        animator.Play(Disappear);
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
        // Raised on every deactivation, not only after a grab. The group's handler answers false
        // by deactivating all its tentacles.
        if (OnPlayerGrab != null)
        {
            OnPlayerGrab(false);
        }
    }
}
