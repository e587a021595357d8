/*
 * A pooled projectile that flies to a fixed point, then returns hidden to its spawn position.
 * Activate stores the target, turns the laser to face it and shows it. Each physics step while the
 * round runs, the laser re-aims and moves toward the target. Disable resets it on arrival or when
 * it hits the player. Its ICanDamage values come from the inspector fields.
 */
using UnityEngine;

public class CycleTrapLaser : MonoBehaviour, ICanDamage
{
    private Vector3 initialPosition;
    private Vector3 targetPosition;
    private bool isActive;

    public float moveSpeed = 10;

    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5;

    //ICANDAMAGE
    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    void FixedUpdate()
    {
        if(GamePlayManager.GameState == RoundState.GAME_STARTED && !GamePlayManager.GameIsPaused)
        {
            if(isActive)
            {
                //look at target
                Vector3 differenceVector = targetPosition - transform.position;

                // Atan2 gives the z rotation that points the laser's x axis at the target: a
                // difference of (0, 1) gives 90 degrees, and (-1, 0) gives 180.
                float angle = Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.Euler(0f, 0f, angle);

                float distance = AIHelper.GetDistance(transform.position, targetPosition);
                if (distance > 0.1f)
                {
                    // Inside FixedUpdate, Time.deltaTime returns the fixed step, so moveSpeed
                    // stays per second.
                    AIHelper.MoveTowards(transform, targetPosition, Time.deltaTime, moveSpeed);
                    return;
                }
                else
                {
                    Disable();
                }
            }
        }
    }

    public void Init()
    {
        // This position is captured before the shooter reparents the laser, which keeps its world
        // position; it is the point Disable restores.
        initialPosition = transform.position;
        isActive = false;
        gameObject.SetActive(false);
    }

    public void Activate(Vector3 targetPosition)
    {
        this.targetPosition = targetPosition;

        //look at target
        Vector3 differenceVector = targetPosition - transform.position;

        float angle = Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, angle);

        isActive = true;
        gameObject.SetActive(true);
    }

    void Disable()
    {
        transform.position = initialPosition;
        isActive = false;
        gameObject.SetActive(false);
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (other is CircleCollider2D)
            {
                IDamageable player = other.GetComponent(typeof(IDamageable)) as IDamageable;

                if(player != null)
                {
                    player.OnHit(_ownerId, _damageValue, _damageType);
                }
                // The laser is disabled on any hit on the player's circle collider, whether or not
                // an IDamageable was found.
                Disable();
            }
            
        }
    }
}
