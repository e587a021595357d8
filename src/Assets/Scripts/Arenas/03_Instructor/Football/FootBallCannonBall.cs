/*
 * A pooled football that travels straight down each frame until it falls offset units below the
 * camera's lower bound, then returns to its start and deactivates. It damages the first player or
 * enemy it touches, then disables its collider, so one shot hits at most one target until
 * ActivateBall re-enables it. Init must run before the ball updates, since Update reads
 * cameraFollow.
 */
using UnityEngine;

public class FootBallCannonBall : MonoBehaviour, ICanDamage
{
    private const string hit = "Hit";
    private const string start = "Start";

    public float speed;
    public float offset;

    public CanDamageID.ID _ownerId;
    public DamageType _damageType = DamageType.FOOTBALL;
    public float _damageValue = 5f;

    private bool isPaused = false;
    private Vector3 dir = Vector3.down;
    private Vector3 initialPosition;

    private Animator animator;
    private CircleCollider2D ballCollider;

    private CameraFollow cameraFollow;

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    public float DamageValue
    {
        get { return _damageValue; }
    }

    private void Update()
    {
        if (!isPaused)
        {
            // Cut-off example: a camera Min.y of -10 with offset 2 keeps the ball moving until its
            // y is -12 or lower.
            if (transform.position.y > cameraFollow.Min.y - offset)
            {
                AIHelper.MoveTowards(transform, (Vector2)(transform.position + dir), Time.deltaTime, speed);
            }
            else
            {
                ResetBall();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            IDamageable targetHit = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if (targetHit != null)
            {
                animator.SetTrigger(hit);
                targetHit.OnHit(this._ownerId, _damageValue, this._damageType, 0, null);
                // Disabling the collider stops further hits until ActivateBall turns it back on.
                ballCollider.enabled = false;
            }
        }
    }

    public void Init(CameraFollow cameraFollow)
    {
        this.cameraFollow = cameraFollow;
        // The position at Init is the spot ResetBall returns the ball to.
        initialPosition = transform.position;

        animator = GetComponent<Animator>();
        ballCollider = GetComponent<CircleCollider2D>();
    }

    public void ActivateBall()
    {
        gameObject.SetActive(true);
        animator.Play(start);
        ballCollider.enabled = true;
    }

    public void Pause(bool paused)
    {
        if (paused)
        {
            animator.speed = 0;
        }
        else
        {
            animator.speed = 1;
        }
        // While isPaused is set, Update neither moves nor resets the ball.
        isPaused = paused;
    }

    private void ResetBall()
    {
        transform.position = initialPosition;
        gameObject.SetActive(false);
    }
}
