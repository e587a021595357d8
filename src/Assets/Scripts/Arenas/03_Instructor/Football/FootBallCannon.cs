/*
 * Cannon that fires footballs while the player's circle collider is in its box trigger: once on
 * entry, then every shootRate seconds, via the Shoot animator trigger. ShootBall reuses balls from
 * a fixed pool in turn. Init must run before Activate, Finish or Pause, and the trigger stays off
 * until Activate.
 */
using UnityEngine;

public class FootBallCannon : MonoBehaviour
{
    private const string shoot = "Shoot";

    public float shootRate = 3f;

    public FootBallCannonBall[] balls;
    private int index = 0;

    private Animator animator;
    private BoxCollider2D boxCollider;

    private float timer;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the player's CircleCollider2D counts.
        if (other.tag == "Player" && other is CircleCollider2D)
        {
            animator.SetTrigger(shoot);
            timer = 0f;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player" && other is CircleCollider2D)
        {
            timer += Time.deltaTime;
            if (timer > shootRate)
            {
                animator.SetTrigger(shoot);
                timer = 0f;
            }
        }
    }

    public void Init(CameraFollow cameraFollow)
    {
        animator = GetComponent<Animator>();
        boxCollider = GetComponent<BoxCollider2D>();

        // The cannon cannot fire until Activate enables the trigger.
        boxCollider.enabled = false;

        foreach (FootBallCannonBall ball in balls)
        {
            if (ball != null)
            {
                ball.Init(cameraFollow);
            }
        }
    }

    public void Activate()
    {
        boxCollider.enabled = true;
    }

    public void Finish()
    {
        boxCollider.enabled = false;
    }

    public void Pause(bool pause)
    {
        if (pause)
        {
            animator.speed = 0;
        }
        else
        {
            animator.speed = 1;
        }

        // Inactive balls are skipped; ResetBall leaves a ball inactive until it is shot again.
        foreach (FootBallCannonBall ball in balls)
        {
            if (ball != null)
            {
                if (ball.gameObject.activeSelf)
                {
                    ball.Pause(pause);
                }
            }
        }
    }

    private void ShootBall()
    {
        // Round-robin over the pool: with 3 balls the index runs 0, 1, 2, then wraps to 0 on the
        // fourth shot.
        if (index == balls.Length)
        {
            index = 0;
        }
        balls[index++].ActivateBall();
    }
}
