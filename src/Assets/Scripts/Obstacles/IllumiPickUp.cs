/*
 * Collectible that grants illumi. Small ones wander around their spawn point, picking random
 * targets within offsetValue of it, while large ones stay put. Each pickup plays the taken
 * animation and sound, but illumi is topped up and E_PlayerCollectedIllumi raised only once per
 * activation. That reward uses the configured chicken_reward for large ones and kill_reward for
 * small ones. An animation event then re-enqueues the object in the spawner's illumi pool and
 * deactivates it.
 */
using UnityEngine;

public class IllumiPickUp : PickUpBase
{
    const string Taken = "Taken";
    const string IllumiAppear = "Illumi_Appear";

    const float disableDelay = 1.5f;

    public float _moveSpeed = 1;

    public float offsetValue = 1f;

    public bool largeIllumi;

    private Vector3 _cachedPosition;

    private Vector2 _targetPosition = Vector2.zero;

    private bool pickedUp;

    /// <summary>
    /// Runs each time a pooled instance is reactivated. It replays the appear animation and clears
    /// pickedUp so the reward can be granted again.
    /// </summary>
    private void OnEnable()
    {
        if(animator != null)
        {
            animator.Play(IllumiAppear);
        }
        pickedUp = false;
    }
    private void Update()
    {
        if (!GamePlayManager.GameIsPaused && !largeIllumi)
        {
            float distance = AIHelper.GetDistance(transform.position, _targetPosition);
            // Being within 0.001 units of the target counts as arrival, which picks a new random
            // target.
            if(distance> 0.001f)
            {
                AIHelper.MoveTowards(transform, _targetPosition, Time.deltaTime, _moveSpeed);
            }
            else
            {
                _targetPosition = GenerateNewMovingPoint();
            }
        }
    }

    public override void SetPosition(Vector3 position)
    {
        gameObject.SetActive(true);
        // The spawn point is cached as the centre of the wander area, and the first target is
        // chosen at once.
        _cachedPosition = transform.position = position;
        _targetPosition = GenerateNewMovingPoint();
    }
    Vector2 GenerateNewMovingPoint()
    {
        // Spawned at (2,3) with offsetValue 1, targets fall within x 1 to 3 and y 2 to 4.
        float xPosition = Random.Range(_cachedPosition.x - offsetValue, _cachedPosition.x + offsetValue);
        float yPosition = Random.Range(_cachedPosition.y - offsetValue, _cachedPosition.y + offsetValue);

        return new Vector2(xPosition, yPosition);
    }
    public override void PickUpAction(PlayerBase playerBase)
    {
        animator.SetTrigger(Taken);
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(audioPrefab, false);
        // pickedUp stops repeated PickUpAction calls from granting the reward again before the
        // animation event disables the object.
        if (!pickedUp)
        {
            if (largeIllumi)
            {
                gameplayerManager.GameManager.gameLoader.IllumiTopUp(PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.chicken_reward);
                Eve.TriggerEvent(new E_PlayerCollectedIllumi(PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.chicken_reward));
            }
            else
            {
                gameplayerManager.GameManager.gameLoader.IllumiTopUp(PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.kill_reward);
                Eve.TriggerEvent(new E_PlayerCollectedIllumi(PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.kill_reward));
            }
            pickedUp = true;
        }
    }

    private void AnimationEventPickedUp()
    {
        gameplayerManager.Spawner.pickUpItems.IllumiPool.Enqueue(this);
        gameObject.SetActive(false);
    }
}
