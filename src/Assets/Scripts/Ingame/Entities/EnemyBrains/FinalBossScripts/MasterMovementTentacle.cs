/*
 * Standalone tentacle that MasterMovementTentacleManager positions and activates on a timer. After
 * a two-second delay it grabs the player when they are close on the y axis around pivotPoint and
 * within attackDistance of the tentacle, no transformation is on, the manager's shared flag shows
 * no grab, and it has not grabbed since appearing. A grab sets that shared flag, and ReleasePlayer
 * clears it and returns the player on screen. The tentacle retracts after duration seconds or on
 * Activate(false), hiding 1.2 s later.
 */
using System.Collections;
using UnityEngine;

public class MasterMovementTentacle : MonoBehaviour
{

    public CanDamageID.ID _ownerId;
    public float _damageValue = 5f;
    public DamageType _damageType;

    private const string Appear = "Appear";
    private const string Disapear = "Disapear";
    private const string Move = "Move";
    private const string Grab = "Grab";
    private bool grabbed;
    private float timer;
    private PlayerBase player;
    private MasterMovementTentacleManager tentacleManager;
    private Animator animator;
    public float duration;
    public float attackDistance = 3f;       // How close a player needs to be before activating
    /// <summary>
    /// Set in GrabPlayer and cleared only when Deactivate hides the object, so it blocks a second
    /// grab during the same appearance.
    /// </summary>
    private bool hasGrabbedPlayerAlready;
    public Transform pivotPoint;
    private bool isActive;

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


    void Update()
    {
        if (isActive && !grabbed)
        {
            // The y alignment uses pivotPoint, while the distance below uses the tentacle's own
            // transform.
            if (!hasGrabbedPlayerAlready && PlayerManager.IsTransformationOn == false && AIHelper.CheckYAxis(player.transform.position, pivotPoint.transform.position, 2.5f))
            {
                float distance = AIHelper.GetDistance(transform.position, player.transform.position);
                if (distance < attackDistance && !tentacleManager.playerIsGrabbed)
                {
                    grabbed = true;
                    // Claims the manager's shared flag so that no other tentacle grabs at the same
                    // time.
                    tentacleManager.playerIsGrabbed = true;                    
                    animator.Play(Grab);
                }
            }
            timer += Time.deltaTime;
            // With duration 5 it retracts about 7 s after Activate(true), counting the 2 s delay;
            // the timer halts while grabbed.
            if (timer > duration)
            {
                StartCoroutine(Deactivate(1.2f));
                timer = 0;
            }
        }
    }    

    public void Init(PlayerBase player, MasterMovementTentacleManager tentacleManager)
    {
        this.player = player;
        animator = GetComponent<Animator>();        
        this.tentacleManager = tentacleManager;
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
            IDamageable playerKillComponent = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (playerKillComponent != null)
            {
                playerKillComponent.OnHit(_ownerId, _damageValue, _damageType, 0, null);
            }
        }
    }

    void GrabPlayer()
    {
        if (PlayerManager.IsTransformationOn == false)
        {
            hasGrabbedPlayerAlready = true;
            Damage();
            player.PlaceOffscreen();
        }
    }

    void ReleasePlayer()
    {        
        // Unlike FinalBossTentacle, release does not retract: the tentacle only stops updating and
        // stays shown until Activate(false) or a later activation.
        isActive = false;
        grabbed = false;
        player.PlaceOnscreen();
        tentacleManager.playerIsGrabbed = false;
    }

    IEnumerator ActivateAfterDelay(float time)
    {
        yield return new WaitForSeconds(time);
        isActive = true;
    }

    IEnumerator Deactivate(float time)
    {
        isActive = false;
        animator.Play(Disapear);
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
        // Reset after hiding so the next appearance can grab again.
        hasGrabbedPlayerAlready = false;
    }
}
