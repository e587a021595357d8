using UnityEngine;

/// <summary>
/// The Professor in the Lab rounds: every now and then, after a warning, he drives across the screen
/// in the player's lane and his cattle guard runs over whoever is in the way
/// </summary>
public class ProffesorProbeRounds : MonoBehaviour, IAddGameplayManager
{
    public GamePlayManager gameplayManager;

    public CattleGuardRounds cattleGuard;
    public UIProffesorProbeWarning warning;
    public float speed = 10f;
    public float offset = 7f;
    public float timeBetweenRuns = 10f;
    public float warningTime = 3f;

    private Vector3 direction;
    private bool isPlaced;
    private bool isRunning;
    private float timer;

    void Update()
    {
        if (gameplayManager == null || GamePlayManager.GameIsPaused || GamePlayManager.GameState != RoundState.GAME_STARTED)
        {
            return;
        }

        Bounds cameraBounds = gameplayManager.ActiveArea.CameraBounds;

        if (isRunning)
        {
            transform.position += direction * speed * Time.deltaTime;

            if (transform.position.x > cameraBounds.max.x + offset || transform.position.x < cameraBounds.min.x - offset)
            {
                isRunning = false;
                cattleGuard.ToggleColliderOn(false);
            }
        }
        else
        {
            timer += Time.deltaTime;

            if (!isPlaced && timer > timeBetweenRuns - warningTime)
            {
                isPlaced = true;
                PlaceOffscreen(cameraBounds);
            }

            if (timer > timeBetweenRuns)
            {
                timer = 0;
                isPlaced = false;
                isRunning = true;
                cattleGuard.ToggleColliderOn(true);
            }
        }
    }

    public void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;

        cattleGuard.Init(this);
        cattleGuard.ToggleColliderOn(false);
        warning.Init(gameplayManager.CameraManager.CameraFollow, gameplayManager.PlayerManager.Player.transform);
    }

    //Waits out of the screen, in the player's lane, while the warning shows where he comes from
    private void PlaceOffscreen(Bounds cameraBounds)
    {
        bool fromLeft = Random.Range(0, 2) == 0;
        direction = fromLeft ? Vector3.right : Vector3.left;

        Vector3 position = transform.position;
        position.x = fromLeft ? cameraBounds.min.x - offset : cameraBounds.max.x + offset;
        position.y = gameplayManager.PlayerManager.Player.transform.position.y;
        transform.position = position;

        Vector3 scale = transform.localScale;
        scale.x = fromLeft ? Mathf.Abs(scale.x) : -Mathf.Abs(scale.x);
        transform.localScale = scale;

        warning.ActivateWarning(fromLeft ? WarningSignPosition.BOTTOM_LEFT : WarningSignPosition.BOTTOM_RIGHT, warningTime);
    }
}
