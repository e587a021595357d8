/*
 * Schedules trains on the two tracks once the round starts. It waits a random time from timeRange,
 * picks the upper or lower train and a side, shows a matching warning sign for three seconds, then
 * plays the train sound and sends that train. The state machine runs only while the game is
 * unpaused and the controller is active. Round completion or loss stops both trains, and
 * resurrection resumes scheduling. Init wires the trains, warning sign and sound manager, and must
 * run before the first round event.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public class TrainController : MonoBehaviour, EventListener, IAddGameplayManager
{
    public Vector2 timeRange;
    public float speed = 70f;

    public Train upperTrain;
    public Train lowerTrain;
    public TrainWarning trainWarningSign;

    public AudioPrefab trainSound;

    public bool isActive;

    private TrainState procedure;
    private float timer;
    private float trainTime;
    private float trainWarningDuration = 3f;

    /// <summary>
    /// 0 picks the upper train and 1 the lower.
    /// </summary>
    private int UpOrDownTrain;
    /// <summary>
    /// 0 sends the train from the right heading left, and 1 from the left heading right.
    /// </summary>
    private int whichSide;
    private WarningSignPosition warningSign;
    private SoundManager soundManager;
    private enum TrainState { NONE, WARNING, SEND_TRAIN }

    private void Update()
    {
        if (!GamePlayManager.GameIsPaused)
        {
            if (isActive)
            {
                switch (procedure)
                {
                    case TrainState.NONE:
                        timer += Time.deltaTime;
                        // trainTime starts at 0, so the first warning appears on the first active
                        // frame; later gaps come from timeRange.
                        if (timer > trainTime)
                        {
                            timer = 0;
                            ChooseTrain();
                            procedure = TrainState.WARNING;
                            trainWarningSign.ActivateWarning(warningSign, trainWarningDuration);
                        }
                        break;
                    case TrainState.WARNING:
                        // The timer was reset on entering WARNING, so this waits the full warning
                        // duration.
                        timer += Time.deltaTime;
                        if (timer > trainWarningDuration)
                        {
                            procedure = TrainState.SEND_TRAIN;
                        }
                        break;
                    case TrainState.SEND_TRAIN:
                        // SEND_TRAIN lasts a single frame: the train goes out and a new random gap
                        // is drawn. For example, timeRange (5, 10) could give 7.3 seconds until
                        // the next warning.
                        SendTrain();
                        procedure = TrainState.NONE;
                        trainTime = Random.Range(timeRange.x, timeRange.y);
                        timer = 0;
                        break;
                }
            }
        }
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "TrainController");
    }

    public void Init(GamePlayManager gameplayManager)
    {
        upperTrain.Init(gameplayManager.ActiveArea);
        lowerTrain.Init(gameplayManager.ActiveArea);
        trainWarningSign.Init(gameplayManager.CameraManager.CameraFollow);
        soundManager = gameplayManager.GameManager.soundManager;
        procedure = TrainState.NONE;
        Eve.Listen<E_RoundState>(Round, this);
    }

    private void SendTrain()
    {
        soundManager.PlayFXSound(trainSound, false);
        if (UpOrDownTrain == 0)
        {
            upperTrain.SendTrain(whichSide, speed);
        }
        else
        {
            lowerTrain.SendTrain(whichSide, speed);
        }
    }

    private void ChooseTrain()
    {
        // The integer Random.Range excludes its max, so each pick is 0 or 1.
        UpOrDownTrain = Random.Range(0, 2);
        whichSide = Random.Range(0, 2);
        if (UpOrDownTrain == 0 && whichSide == 0)
        {
            // The sign sits on the side the train comes from: side 0 starts on the right, so upper
            // plus side 0 gives top right.
            warningSign = WarningSignPosition.TOP_RIGHT;
        }
        else if (UpOrDownTrain == 1 && whichSide == 1)
        {
            warningSign = WarningSignPosition.BOTTOM_LEFT;
        }
        else if (UpOrDownTrain == 0 && whichSide == 1)
        {
            warningSign = WarningSignPosition.TOP_LEFT;
        }
        else if (UpOrDownTrain == 1 && whichSide == 0)
        {
            warningSign = WarningSignPosition.BOTTOM_RIGHT;
        }
    }

    private void Round(BaseEvent bEvent)
    {
        E_RoundState roundState = bEvent as E_RoundState;
        switch (roundState.State)
        {
            case RoundState.GAME_STARTED:
                isActive = true;
                break;
            case RoundState.GAME_COMPLETED:
            case RoundState.GAME_LOST:
                isActive = false;
                upperTrain.StopTrain();
                lowerTrain.StopTrain();
                break;
            // Resurrection resumes scheduling from whatever state it was left in.
            case RoundState.PLAYER_RESSURECTED:
                isActive = true;
                break;
        }
    }
}
