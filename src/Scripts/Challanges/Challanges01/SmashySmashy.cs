/*
 * Timed crate-breaking challenge: Init spawns numberOfCrates crates at random points inside the
 * active area's player bounds and sets the timer, and GameStarted starts it. Breaking that many
 * items before time runs out completes the run, and the timer finishing first fails it.
 */
using UnityEngine;

public class SmashySmashy : DailyChallenge 
{
    public float seconds;
    public int numberOfCrates;
    public LevelItem cratePrefab;

    private int counter;
    private ChallengeTimer timer;

    private void OnEnable()
    {
        LevelItem.Event_Item_Broke += LevelItem_Event_Item_Broke;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    private void OnDisable()
    {
        LevelItem.Event_Item_Broke -= LevelItem_Event_Item_Broke;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);
        // Runs after base.Init because SpawnCrates reads the inherited gameplayManager member, not
        // this parameter.
        SpawnCrates();

        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }

        timer.SetTimer(seconds);
    }

    protected override void GameStarted()
    {
        timer.StartTimer();
    }

    private void SpawnCrates()
    {
        for (int i = 0; i < numberOfCrates; ++i)
        {
            LevelItem crate = Instantiate(cratePrefab);
            crate.transform.SetParent(transform);
            crate.Init(gameplayManager);
            Vector2 position = AIHelper.GenerateNewPointInArea(gameplayManager.ActiveArea.PlayerBounds);
            crate.transform.position = position;
        }
    }

    void LevelItem_Event_Item_Broke(LevelItem item)
    {
        // Every LevelItem that raises the break event is counted, not only these crates.
        // Completion needs counter to equal numberOfCrates exactly, e.g. the fifth break of 5.
        counter++;

        if (numberOfCrates == counter)
        {
            ChallengeCompleted();
            timer.PauseTimer(true);
        }
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }
}
