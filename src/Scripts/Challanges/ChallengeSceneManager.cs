/*
 * Sets up a challenge round. After the base gameplay start it hides the score, then for the
 * selected challenge card it applies the backgrounds and creates the timer when the challenge info
 * asks for one. It then instantiates the challenge component and spawns its enemies into the
 * swarm. The timer is created before the challenge so the challenge's Init can find it with
 * FindObjectOfType. The challenge panel is loaded whether or not a card is selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeSceneManager : GamePlayManager 
{
    public ChallengeTimer timerPrefab;
    public SpriteRenderer LeftBackground;
    public SpriteRenderer RightBackground;

	protected override void Start ()
	{
        // Assigned before base.Start runs, so that code already sees challenge mode.
        SwarmManager.swarmMode = SwarmMode.CHALLENGES;

        base.Start();
        DisableUI();

        InitChallenge();
    }

    protected override void PlayerDied()
    {
        StartCoroutine(RoundEnded(0.5f));
    }

    void InitChallenge()
    {
        if (!string.IsNullOrEmpty(ChallengeCard.SelectedChalengeID))
        {
            ChallengeBackgrounds background =
                GameManager.challengesLoader.GetCardChallengeBackground(ChallengeCard.SelectedChalengeID);

            if (background != null)
            {
                LeftBackground.sprite = background.leftBackground;
                RightBackground.sprite = background.rightBackground;
            }

            
            ChallengeInfo challengeInfo = 
                GameManager.challengesLoader.GetCardChallengeInfo(ChallengeCard.SelectedChalengeID);

            if (challengeInfo != null && challengeInfo.hasTimer == true && timerPrefab != null)
            {
                Instantiate(timerPrefab);
            }

            ChallengeCore core = GameManager.challengesLoader.GetChallenge(ChallengeCard.SelectedChalengeID);

            if (core != null)
            {
                SpawnChallenge(core);
            }

            EventBuilder.Build(ScreenNames.IS.DAILY_START_GP);
        }
        GameManager.views.panelManager.LoadPanel("Challenge Panel");
    }

    private void SpawnChallenge(ChallengeCore core)
    {
        if (core.challenge != null)
        {
            // Instantiate runs the challenge's OnEnable, so its event handlers are subscribed
            // before Init and before the enemies below exist.
            DailyChallenge challenge = Instantiate(core.challenge);
            challenge.Init(this);
        }

        if (core.enemyPrefabs != null)
        {
            List<EnemyBase> enemies = SetupEnemies(core.enemyPrefabs.ToArray());

            List<EnemyBase> spawnedEnemies = Spawner.SpawnEnemies(enemies);

            foreach (EnemyBase enemy in spawnedEnemies)
            {
                // Skips enemies already present, so ActiveEntities holds no duplicates.
                if (!SwarmManager.ActiveEntities.Contains(enemy))
                {
                    SwarmManager.ActiveEntities.Add(enemy);
                }
            }
        }
    }

    private List<EnemyBase> SetupEnemies(EntityLevelData[] enemies)
    {
        List<EnemyBase> newList = new List<EnemyBase>();

        // Expands each entry by its count, repeating the same prefab reference: {A×2, B×1} gives
        // [A, A, B], and a count of 0 adds nothing.
        foreach (EntityLevelData item in enemies)
        {
            for (int i = 0; i < item.count; ++i)
            {
                newList.Add(item.Entity);
            }
        }

        return newList;
    }

    private void DisableUI()
    {
        UIManager.gameplayPanel.score.ActivateScore(false);
    }
}
