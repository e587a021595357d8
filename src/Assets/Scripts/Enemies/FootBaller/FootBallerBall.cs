/*
 * A ball, launched by SetDirection, that bounces inside playerBounds and flips direction at each
 * edge until it has bounced numberOfRolls times. It then flies straight on and resets once it is
 * resetOffset units outside the bounds. Touching the player damages it and resets it at once.
 * Reset hides it and puts it back under its thrower at the local position recorded by Init, ready
 * for FootBallerBallPool to reuse.
 */
using UnityEngine;

public class FootBallerBall : MonoBehaviour,ICanDamage
{
    public float _damageValue = 5;
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public Transform ballSprite;
    public float xOffset = 0f;
    public float yOffset = 0f;
    public int numberOfRolls = 5;
    public float speed = 3f;

    private Vector3 direction = new Vector3(2,1);
    private bool isActive;
    private int rollCounter = 0;
    private Vector3 initialPosition;
    private float resetOffset = 20;
    private Transform parent;
    private Bounds playerBounds;

    public bool IsActive { get { return this.isActive; } }
    public DamageType DamageType { get { return this._damageType; } }
    public CanDamageID.ID ownerId { get { return this._ownerId; } }
    public float DamageValue { get { return this._damageValue; } }
    

	void Update ()
    {
	    // Nothing moves while the game is paused or the ball is idle.
	    if(!GamePlayManager.GameIsPaused && isActive)
        {
            if(rollCounter < numberOfRolls)
            {
                AIHelper.MoveTowards(transform, transform.position + direction, Time.deltaTime, speed);

                // The edges are playerBounds shrunk by xOffset and yOffset. The else-if chain
                // handles one edge per frame, and each flip counts as one roll; with numberOfRolls
                // 5, the fifth bounce sends it into the exit phase.
                if( transform.position.x > (playerBounds.max.x - xOffset))
                {
                    direction.x *= -1;
                    rollCounter++;
                }else if( transform.position.x < (playerBounds.min.x + xOffset))
                {
                    direction.x *= -1;
                    rollCounter++;
                }else if(transform.position.y > (playerBounds.max.y - yOffset))
                {
                    direction.y *= -1;
                    rollCounter++;
                }else if( transform.position.y < (playerBounds.min.y + yOffset))
                {
                    direction.y *= -1;
                    rollCounter++;
                }
                // Spins the sprite 45 degrees per frame while bouncing, so the spin rate depends
                // on frame rate.
                ballSprite.Rotate(Vector3.forward * -45);
            }
            else
            {
                AIHelper.MoveTowards(transform, transform.position + direction, Time.deltaTime, speed);
                
                // With resetOffset 20 and a bounds max x of 10, the ball resets once x passes 30.
                if( transform.position.x > (playerBounds.max.x + resetOffset) || transform.position.x < (playerBounds.min.x - resetOffset) )
                {
                    Reset();
                }else if(transform.position.y > (playerBounds.max.y + resetOffset) || transform.position.y < (playerBounds.min.y - resetOffset))
                {
                    Reset();
                }
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && AIHelper.CheckYAxis(other.transform.position, transform.position, 2.5f))
        {
            var damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                damageable.OnHit(_ownerId, _damageValue, _damageType, 0, null);
                Reset();
            }
        }
    }

    public void Init(Bounds playerBounds)
    {
        this.playerBounds = playerBounds;
        // This local position is relative to the parent at Init time; Reset restores it under the
        // parent recorded by SetDirection.
        initialPosition = transform.localPosition;
    }

    public void SetDirection(Vector3 dir)
    {
        // The vertical part is always set to 1, so every throw starts moving upward whatever dir.y
        // is.
        direction = new Vector3(dir.x, 1, dir.z);
        parent = transform.parent;
        gameObject.SetActive(true);
        isActive = true;
    }

    public void Reset()
    {
        rollCounter = 0;
        gameObject.SetActive(false);
        transform.SetParent(parent);
        transform.localPosition = initialPosition;
        this.isActive = false;
    }
}
