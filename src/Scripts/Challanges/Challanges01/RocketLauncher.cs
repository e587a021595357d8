/*
 * The owner calls Init, then SetLaunchInfo, then LaunchRockets. Init's target supplies, through
 * its gameplayManager, the current player and the area bounds. Update launches one rocket every
 * shootRate while the round runs unpaused, then moves every active rocket toward its drop point. A
 * rocket explodes once it is within 0.1 units of that point. Rockets are pooled, and dropPositions
 * holds each rocket's landing point at the same index. Hidden rockets are reused before new ones
 * are instantiated as children of this object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rains rockets on the player's area, one every shootRate, each aimed at the player (homing)
/// or at a random spot of the floor; a rocket hurts the player if it lands close to him
/// </summary>
public class RocketLauncher : MonoBehaviour, ICanDamage
{
    public GameObject rocketPrefab;
    public float shootRate = 0.5f;
    public float speed = 15f;
    public float dropHeight = 15f;
    public float explosionRadius = 1.5f;
    public float xOffset = 1f;
    public float yOffset = 1f;
    public float _damageValue = 10f;
    public DamageType _damageType = DamageType.EXPLOSION;
    public CanDamageID.ID _ownerId = CanDamageID.ID.Trap;

    private PlayerBase target;
    private int rocketsToLaunch;
    private int launchedRockets;
    private bool homing;
    private bool isActive;
    private float timer;

    private List<Transform> rockets = new List<Transform>();
    private List<Vector3> dropPositions = new List<Vector3>();

    public float DamageValue
    {
        get { return _damageValue; }
    }

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    void Update()
    {
        // While the round is stopped or paused, neither the timer nor the rockets advance, so
        // rockets in flight stay where they are.
        if (GamePlayManager.GameState != RoundState.GAME_STARTED || GamePlayManager.GameIsPaused)
        {
            return;
        }

        if (isActive)
        {
            timer += Time.deltaTime;
            if (timer >= shootRate)
            {
                timer = 0;
                LaunchRocket();
            }
        }

        for (int i = 0; i < rockets.Count; i++)
        {
            if (rockets[i].gameObject.activeSelf)
            {
                AIHelper.MoveTowards(rockets[i], dropPositions[i], Time.deltaTime, speed);

                if (AIHelper.GetDistance(rockets[i].position, dropPositions[i]) < 0.1f)
                {
                    // Explode only hides the rocket, so the list is not modified while this loop
                    // runs.
                    Explode(rockets[i]);
                }
            }
        }
    }

    public void Init(PlayerBase target)
    {
        this.target = target;
    }

    public void SetLaunchInfo(int rockets, bool homing)
    {
        rocketsToLaunch = rockets;
        this.homing = homing;
    }

    public void LaunchRockets()
    {
        launchedRockets = 0;
        // Starting the timer at shootRate launches the first rocket on the next running frame
        // instead of after a full interval.
        timer = shootRate;
        // If rocketsToLaunch is zero or less, nothing starts.
        isActive = rocketsToLaunch > 0;
    }

    public void StopSendingRockets()
    {
        isActive = false;

        // Rockets are hidden, not destroyed, so later launches reuse them. Rockets hidden here
        // never explode.
        foreach (Transform rocket in rockets)
        {
            rocket.gameObject.SetActive(false);
        }
    }

    private void LaunchRocket()
    {
        Vector3 dropPosition;
        if (homing)
        {
            // A homing rocket aims at where the player is at launch, not at where the player will
            // be when it lands.
            dropPosition = target.gameplayManager.PlayerManager.Player.transform.position;
        }
        else
        {
            Bounds playerBounds = target.gameplayManager.ActiveArea.PlayerBounds;
            // The offsets shrink the bounds on each side. For example, bounds x 0..10 with xOffset
            // 1 give x in 1..9. Z is zero.
            dropPosition = new Vector3(Random.Range(playerBounds.min.x + xOffset, playerBounds.max.x - xOffset),
                                       Random.Range(playerBounds.min.y + yOffset, playerBounds.max.y - yOffset));
        }

        // The first hidden rocket is reused. A new one is added only when all are in flight,
        // keeping both lists the same length.
        int index = rockets.FindIndex(delegate(Transform item) { return !item.gameObject.activeSelf; });
        if (index == -1)
        {
            rockets.Add(Instantiate(rocketPrefab, transform).transform);
            dropPositions.Add(dropPosition);
            index = rockets.Count - 1;
        }

        dropPositions[index] = dropPosition;
        // The rocket starts dropHeight units straight above its drop point.
        rockets[index].position = dropPosition + Vector3.up * dropHeight;
        rockets[index].gameObject.SetActive(true);

        // For example, with rocketsToLaunch 3 the third launch stops launching, and rockets still
        // in flight go on to land.
        if (++launchedRockets >= rocketsToLaunch)
        {
            isActive = false;
        }
    }

    private void Explode(Transform rocket)
    {
        rocket.gameObject.SetActive(false);

        PlayerBase player = target.gameplayManager.PlayerManager.Player;
        // The distance is measured when the rocket explodes, so a player who has moved away by
        // then takes no damage.
        if (AIHelper.GetDistance(player.transform.position, rocket.position) <= explosionRadius)
        {
            IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                damageable.OnHit(_ownerId, _damageValue, _damageType, 0, null);
            }
        }
    }
}
