/*
 * Challenge in which every enemy must die by explosion before a time limit runs out. Init spawns
 * numberOfBarrels barrels at random points in the player's area, then finds the scene's
 * ChallengeTimer and sets it. Round start runs the timer. A kill by any other damage type, or
 * timer expiry, fails the challenge and pauses the timer. All enemies dying completes it. Broken
 * barrels are topped back up to minimumNumberOfBarrels.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrelBlast : DailyChallenge
{
    private ChallengeTimer timer;
    public float timeLimit = 10f;
    public int numberOfBarrels;
    public int minimumNumberOfBarrels = 3;
    public LevelItem barrelPrefab;

    private List<LevelItem> spawnedBarrels = new List<LevelItem>();

    void OnEnable()
    {
        // These events are static, so handlers are attached only while this component is enabled.
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
        LevelItem.Event_Item_Broke += LevelItem_Event_Item_Broke;
    }


    void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
        LevelItem.Event_Item_Broke -= LevelItem_Event_Item_Broke;
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);
        SpawnBarrels(numberOfBarrels);

        // The timer is looked up once and reused on later Init calls.
        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }

        timer.SetTimer(timeLimit);

    }

    protected override void GameStarted()
    {
        timer.StartTimer();
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
        timer.PauseTimer(true);
    }

    private void SpawnBarrels(int count)
    {
        for (int i = 0; i < count; i++)
        {
            LevelItem spawnedBarrel = Instantiate(barrelPrefab);
            // Spawned barrels are parented under this challenge object.
            spawnedBarrel.transform.SetParent(transform);
            spawnedBarrel.Init(gameplayManager);
            Vector2 point = AIHelper.GenerateNewPointInArea(gameplayManager.ActiveArea.PlayerBounds);
            spawnedBarrel.transform.position = point;
            spawnedBarrels.Add(spawnedBarrel);
        }
    }

    void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (damageType != DamageType.EXPLOSION)
        {
            ChallengeFailed();
            timer.PauseTimer(true);
        }
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
        timer.PauseTimer(true);
    }

    void LevelItem_Event_Item_Broke(LevelItem item)
    {
        // Event_Item_Broke fires for any LevelItem, so only barrels spawned here are removed.
        if (spawnedBarrels.Contains(item))
        {
            spawnedBarrels.Remove(item);
        }

        // Spawns one barrel per break. For example, with minimum 3 and three barrels, one breaks,
        // two remain, and one is spawned to get back to three.
        if (spawnedBarrels.Count < minimumNumberOfBarrels)
        {
            SpawnBarrels(1);
        }
    }

}
