/*
 * Scene controller. Its Awake resets the static pause flag and sets the round state to
 * INTRO_STARTED, gathers the scene's managers, and subscribes to round-state and pause events. Its
 * Start then sets things up in a fixed order: swarm, player, equipped beast, UI, pick-up pools,
 * level items, level enemies, extras, and last UIManager.StartGame. GameIsPaused and GameState are
 * set only inside this class, by Awake and the two event handlers. A PLAYER_DIED state leads to
 * GAME_LOST and a pause event. Subclasses can override the lifecycle methods and PlayerDied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One in each gameplay scene: finds the scene's managers, sets the round going
/// and keeps the round state every gameplay script polls
/// </summary>
public class GamePlayManager : MonoBehaviour, EventListener
{
    public static bool GameIsPaused { get; private set; }
    public static RoundState GameState { get; private set; }

    public GameManager GameManager { get; private set; }
    public ViewManager ViewManager { get; private set; }
    public PlayerManager PlayerManager { get; private set; }
    public SwarmManager SwarmManager { get; private set; }
    public UIManager UIManager { get; private set; }
    public CameraManager CameraManager { get; private set; }
    public Area ActiveArea { get; private set; }
    public LevelData LevelInfo { get; private set; }
    public Spawner Spawner { get; private set; }

    protected virtual void Awake()
    {
        GameIsPaused = false;
        GameState = RoundState.INTRO_STARTED;

        GameManager = PrefabMonoSingleton<GameManager>.Instance;
        ViewManager = GameManager.views;
        SwarmManager = FindObjectOfType<SwarmManager>();
        UIManager = FindObjectOfType<UIManager>();
        CameraManager = FindObjectOfType<CameraManager>();
        ActiveArea = FindObjectOfType<Area>();

        //Only the story rounds have level data (not the tutorial nor the challenges)
        LevelInfo = GameManager.levelLoader.GetLevelDetailsbySceneName(LoadingManager.ActiveScene);
        Spawner = new Spawner(this);

        Eve.Listen<E_RoundState>(Round, this);
        Eve.Listen<E_GameIsPaused>(Pause, this);
    }

    protected virtual void Start()
    {
        SwarmManager.Init(this);

        PlayerManager = new PlayerManager();
        PlayerManager.Init(this);

        if (!string.IsNullOrEmpty(GameManager.gameLoader.GameData.EquipedBeast))
        {
            // The beast prefab is loaded from Resources/Prefabs/Beasts by the equipped beast's
            // name. An empty name means no beast is spawned.
            Instantiate(Resources.Load<BeastPetBase>("Prefabs/Beasts/" + GameManager.gameLoader.GameData.EquipedBeast)).Init(this);
        }

        UIManager.Init(this);

        Spawner.pickUpItems.InstatiatePools(this);

        foreach (LevelItem item in FindObjectsOfType<LevelItem>())
        {
            item.Init(this);
        }

        // Every level enemy is instantiated here at a random spawn point, with the wave-break
        // nulls kept in order.
        SwarmManager.InitializeEnemy(Spawner.SpawnEnemies(GetLevelEnemies()));

        foreach (ExtrasManager extras in FindObjectsOfType<ExtrasManager>())
        {
            extras.Init(this);
        }

        UIManager.StartGame();
    }

    protected virtual void OnDestroy()
    {
        Eve.CancelListener(this, "GamePlayManager");
    }

    protected virtual void PlayerDied()
    {
        StartCoroutine(RoundEnded(0));
    }

    protected IEnumerator RoundEnded(float delay)
    {
        yield return new WaitForSeconds(delay);
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_LOST));
        Eve.TriggerEvent(new E_GameIsPaused(true, true));
    }

    /// <summary>
    /// The level's enemies in spawn order, a null between two waves
    /// </summary>
    private List<EnemyBase> GetLevelEnemies()
    {
        List<EnemyBase> enemies = new List<EnemyBase>();

        if (LevelInfo != null)
        {
            EntityLevelData[] entities;
            GameManager.levelLoader.GetEntities(out entities, LevelInfo.sceneName);

            foreach (EntityLevelData entity in entities)
            {
                // Example: entries A×2, separator, separator, B×1 give A, A, null, B. Repeated
                // separators add only one break, and a leading separator adds none.
                if (entity.isSeparator || entity.Entity == null)
                {
                    if (enemies.Count > 0 && enemies[enemies.Count - 1] != null)
                    {
                        enemies.Add(null);
                    }
                }
                else
                {
                    for (int i = 0; i < entity.count; i++)
                    {
                        enemies.Add(entity.Entity);
                    }
                }
            }

            //A wave break at the end would leave an empty last wave
            if (enemies.Count > 0 && enemies[enemies.Count - 1] == null)
            {
                enemies.RemoveAt(enemies.Count - 1);
            }
        }

        return enemies;
    }

    private void Round(BaseEvent bEvent)
    {
        E_RoundState e = bEvent as E_RoundState;
        // The state is stored before the switch, so PLAYER_RESSURECTED is stored and then replaced
        // at once by GAME_STARTED.
        GameState = e.State;

        switch (e.State)
        {
            case RoundState.PLAYER_DIED:
                PlayerDied();
                break;
            case RoundState.PLAYER_RESSURECTED:
                GameState = RoundState.GAME_STARTED;
                break;
        }
    }

    private void Pause(BaseEvent bEvent)
    {
        E_GameIsPaused e = bEvent as E_GameIsPaused;
        GameIsPaused = e.PauseGame;
    }
}
