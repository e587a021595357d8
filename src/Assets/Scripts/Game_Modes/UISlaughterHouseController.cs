/*
 * Runs the arena mode UI and its round flow. StartGame turns the EnemySelection entries into level
 * data by matching names in ArenaDataLoader.EnemiesList. SlaughterHouseManager sets up those
 * enemies, the swarm is cleared and then loaded with the spawned enemies, the health bar is reset
 * and GAME_STARTED is broadcast. Awake subscribes RoundCompleted, which on a loss shows Game Over
 * and checks mission "A5", and saves game data on every round state. The other methods handle
 * home, panel, popup, give-up and retry actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISlaughterHouseController : MonoBehaviour, EventListener
{
    protected void Awake()
    {
        Eve.Listen<E_RoundState>(RoundCompleted, this);
    }

    public void StartGame()
    {
        // Each call looks up GamePlayManager, EnemySelection and SlaughterHouseManager in the
        // scene, so all three must be present.
        GamePlayManager gameplayManager = FindObjectOfType<GamePlayManager>();
        List<EntityLevelData> picks = new List<EntityLevelData>();
        foreach (EnemyEntry entry in FindObjectOfType<EnemySelection>().GetEnemyList)
        {
            // List.Find returns null when no enemy has the entry's name, so Entity can be null for
            // an unmatched entry.
            picks.Add(new EntityLevelData { Entity = ArenaDataLoader.EnemiesList.Find(enemy => enemy.Name == entry.Name), count = entry.Count });
        }
        List<Entity> enemies = FindObjectOfType<SlaughterHouseManager>().SetupEnemies(picks.ToArray());
        gameplayManager.SwarmManager.ClearScene();
        // The "as" cast gives null for any entity that is not an EnemyBase before the list is
        // spawned.
        gameplayManager.SwarmManager.InitializeEnemy(gameplayManager.Spawner.SpawnEnemies(enemies.ConvertAll(enemy => enemy as EnemyBase)));
        Eve.TriggerEvent(new E_ResetHealthBar(true));
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }

    public void Home()
    {
        LoadingManager.LoadScene("Main Menu");
    }

    public void LoadGameplayPanel()
    {
        MonoSingleton<PanelManager>.Instance.ClosePanel();
    }

    public void ClosePopUp()
    {
        MonoSingleton<PopUpManager>.Instance.ClosePopUp();
    }

    void DoGiveUp()
    {
        Eve.TriggerEvent(new E_RoundState(RoundState.PLAYER_RESSURECTED));
        // Give-up marks the player resurrected, then reloads the arena scene from scratch.
        LoadingManager.LoadScene("SlaughterHouse");
    }

    void DoRetry()
    {
        Eve.TriggerEvent(new E_RoundState(RoundState.PLAYER_RESSURECTED));
        Eve.TriggerEvent(new E_GameIsPaused(false, false));
        
       // Retry resurrects and unpauses first, then shows the weapon equip panel after a 0.1 second
       // wait.
       StartCoroutine(WaitforNewGame());
    }

    IEnumerator WaitforNewGame()
    {
        yield return new WaitForSeconds(0.1f);
        //Show Weapon equip panel
        MonoSingleton<PanelManager>.Instance.LoadPanel("Weapon equip Panel");
    }

    void RoundCompleted(BaseEvent bEvent)
    {
        E_RoundState roundStateEvent = bEvent as E_RoundState;

        switch (roundStateEvent.State)
        {
            case RoundState.GAME_LOST:
                //Show Game Over
                MonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel");
                PrefabMonoSingleton<GameManager>.Instance.missionsLoader.CheckIfMissionIsCompleted("A5");

                break;
            case RoundState.GAME_COMPLETED:
                // Completion only falls through to the save below.
                break;
            default: break;
        }

        PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameDataSave();
    }
}
