/*
 * Drives an enemy's charge warning animation as a timed state machine and keeps the warning on
 * screen while the enemy is outside the camera range. START moves to SUCCESS after four seconds,
 * and SUCCESS moves to SUCCESS_EXIT after one more. ActivateChargingAnimation sets each state's
 * trigger and restarts the clock. Init must supply the gameplay manager before Update reaches a
 * timed state, because the camera range comes from it.
 */
using UnityEngine;

public class UIEnemyCharge : MonoBehaviour
{
    /// <summary>
    /// Trigger names in the Animator controller, passed to SetTrigger.
    /// </summary>
    const string Start = "Start";
    const string Success = "Success";
    const string SuccessExit = "Success Exit";
    const string Break = "Break";

    Animator animator;
    /// <summary>
    /// Seconds spent in START before the move to SUCCESS.
    /// </summary>
    float idleTime = 4f;
    /// <summary>
    /// Seconds spent in SUCCESS before the move to SUCCESS_EXIT.
    /// </summary>
    float successIdle = 1f;
    /// <summary>
    /// The Time.time at which START or SUCCESS was entered, not a running sum.
    /// </summary>
    float timer;

    public enum ChargeStates
    {
        START,
        SUCCESS,
        BREAK,
        SUCCESS_EXIT,
        NONE
    }

    ChargeStates states = ChargeStates.NONE;
    /// <summary>
    /// World units the warning is kept inside the camera edge when clamped.
    /// </summary>
    float offset = 3f;
    CameraFollow cameraFollow;
    GamePlayManager gameplayManager;

    void Awake() {
        animator = GetComponent<Animator>();
    }

    void Update() {
        // Only START and SUCCESS are timed and kept on screen. SUCCESS_EXIT, BREAK and NONE leave
        // the warning where it is.
        switch (states) {
            case ChargeStates.START:
                OutOfVisionHandler(cameraFollow);
                //check to see how long it has been in this state.
                if ((Time.time - timer) > idleTime) {
                    ActivateChargingAnimation(ChargeStates.SUCCESS);
                }
                break;
            case ChargeStates.SUCCESS:
                OutOfVisionHandler(cameraFollow);
                //check to see how long it has been in this state.
                if ((Time.time - timer) > successIdle) {
                    ActivateChargingAnimation(ChargeStates.SUCCESS_EXIT);
                }
                break;

        }
    }

    public void Init(GamePlayManager gameplayManager) {
        this.gameplayManager = gameplayManager;
        cameraFollow = gameplayManager.CameraManager.CameraFollow;
    }

    public void ActivateChargingAnimation(ChargeStates state) {
        states = state;
        switch (states) {
            case ChargeStates.START:
                animator.SetTrigger(Start);
                // Only the timed states restart the clock, so SUCCESS_EXIT and BREAK leave it
                // untouched.
                timer = Time.time;
                break;
            case ChargeStates.SUCCESS:
                animator.SetTrigger(Success);

                timer = Time.time;
                break;
            case ChargeStates.SUCCESS_EXIT:
                animator.SetTrigger(SuccessExit);
                break;
            case ChargeStates.BREAK:
                animator.SetTrigger(Break);
                break;
        }
    }

    /// <summary>
    /// Plays the given sound through the gameplay manager's sound manager, so Init must run first.
    /// </summary>
    public void PlayAudioFromAnimator(AudioPrefab audio) {
        gameplayManager.GameManager.soundManager.PlayFXSound(audio);
    }

    void OutOfVisionHandler(CameraFollow cam) {
        // Takes the x of the transform four levels up and sets y to 0. When clamped, the warning's
        // parent is placed at height 0 in world space.
        Vector3 tempPos = new Vector3(transform.parent.parent.parent.parent.position.x, 0);

        // Strictly inside the camera range, the warning's parent is reset to its rest position
        // under its own parent.
        if (tempPos.x > cam.Min.x && tempPos.x < cam.Max.x) {
            transform.parent.localPosition = Vector3.zero;
        } else {
            // For example, with Min.x -10, Max.x 10 and the enemy at 15, x becomes 7, three units
            // inside the right edge.
            if (tempPos.x < cam.Min.x) {
                tempPos.x = cam.Min.x + offset;
            }
            if (tempPos.x > cam.Max.x) {
                tempPos.x = cam.Max.x - offset;
            }

            transform.parent.position = tempPos;
        }
    }
}
