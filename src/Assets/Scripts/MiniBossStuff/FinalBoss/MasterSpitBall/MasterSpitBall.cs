/*
 * Moves a pooled spit ball straight down from the boss until it hits a player or an enemy, or
 * until it falls below cameraFollow.Min.y minus offset, where it returns to its start point and
 * hides. Init must run first to cache the Animator, the collider and the camera. ActivateBall
 * places and shows the ball, and Pause freezes both its animation and its movement.
 */
using UnityEngine;

public class MasterSpitBall : MonoBehaviour, ICanDamage
{
    public float speed;
    public float offset;
    public float _damageValue = 5f;
    public DamageType _damageType = DamageType.FOOTBALL;
    public CanDamageID.ID _ownerId;
    private const string hit = "Hit";
    private const string start = "Start";

    private bool isPaused;
    private Vector3 dir = Vector3.down;
    private Vector3 initialPosition;
    private Animator animator;
    private CircleCollider2D myCollider;
    private CameraFollow cameraFollow;

    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId {  get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    void Update()
    {
        if (!isPaused)
        {
            if (transform.position.y > cameraFollow.Min.y - offset)
            {
                // Aims at a point one unit below the ball, which keeps it heading downward at
                // speed.
                AIHelper.MoveTowards(transform, transform.position + dir, Time.deltaTime, speed);
            }
            else
            {
                Reset();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects tagged Player or Enemy that have an IDamageable are hit. The collider is
        // then turned off so one activation deals damage once, while the ball keeps falling until
        // Reset.
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            IDamageable dam = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if (dam != null)
            {
                animator.SetTrigger(hit);
                dam.OnHit(_ownerId, _damageValue, _damageType, 0f, null);
                myCollider.enabled = false;
            }
        }
    }

    public void Init(Transform shootPoint, CameraFollow cameraFollow)
    {
        this.cameraFollow = cameraFollow;
        // The reset point is the shoot point's position when Init runs, not its position at each
        // ActivateBall.
        initialPosition = shootPoint.position;
        animator = GetComponent<Animator>();
        myCollider = GetComponent<CircleCollider2D>();
        gameObject.SetActive(false);
    }

    public void ActivateBall(Transform shootPoint)
    {
        transform.position = shootPoint.position;
        gameObject.SetActive(true);
        animator.Play(start);
        // Re-enables the collider that an earlier hit turned off.
        myCollider.enabled = true;
    }

    public void Pause(bool paused)
    {
        if (paused)
            animator.speed = 0;
        else
            animator.speed = 1;
        isPaused = paused;
    }

    private void Reset()
    {
        transform.position = initialPosition;
        gameObject.SetActive(false);
    }
}
