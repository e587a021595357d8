/*
 * Health pickup that heals a Player when picked up, plays its taken animation and sound, and
 * checks mission A11. An animation event then returns it to the spawner's health pool and
 * deactivates it, so it can be dequeued and reused.
 */
using UnityEngine;

public class HealthPickUp : PickUpBase
{   
    public float offsetValue = 1;
    public int healthAmount = 50;

    const float disableDelay = 1f;
    const string Taken = "Taken";

    protected override void Awake()
    {
        base.Awake();

        animator = GetComponentInChildren<Animator>();
    }

    public override void SetPosition(Vector3 position)
    {
        transform.position = position;
    }
    public override void PickUpAction(PlayerBase playerBase)
    {
        // The heal and the food counter apply only when the picker is a Player. Other PlayerBase
        // types still trigger the animation, sound and mission check.
        Player player = playerBase as Player;
        if(player != null)
        {
            player.HealthPickedUP(healthAmount);
            AnalyticsHelper.CountFoodCollected();
        }
        animator.SetTrigger(Taken);
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(audioPrefab, false);
        gameplayerManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("A11");
    }
    private void AnimationEventPickedUp()
    {
        gameplayerManager.Spawner.pickUpItems.HealthPool.Enqueue(this);
        gameObject.SetActive(false);
    }
}
