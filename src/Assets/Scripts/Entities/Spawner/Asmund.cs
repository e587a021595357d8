/*
 * A summoned ghost built on PlayerBase, with its own move, attack and ending states. Enabling the
 * object resets the fade and starts SummonFX. After 0.4 seconds, SummonFX offsets the ghost and
 * sets startSummon. Update then raises the sprite's alpha by 0.1 every 0.05 seconds while
 * stretching it upward. 0.3 seconds after full opacity, it enables the ghost FX, triggers
 * E_GameIsPaused, fears all active enemies and starts a seven-second life. While summoned, the
 * ghost bobs up and down until the life runs out and it switches to AsmundEndingState.
 */
using UnityEngine;
using System.Collections;

public class Asmund : PlayerBase {
    public AsmundCombat combat;

    public Transform ghost;
    public SpriteRenderer ghostSprite;

    public AsmundMoveState moveState;
    public AsmundAttackState attackState;
    public AsmundEndingState endingState;

    public AsmundAnimator AsmundAnimator {
        get { return animator as AsmundAnimator; }
    }

    /// <summary>
    /// startSummon marks the fade-in phase and finishedSummon the active phase. Both are cleared on
    /// every enable.
    /// </summary>
    private bool startSummon;
    private bool finishedSummon;

    private float lifeTimer;
    private float alpha;
    private float summonTimer;

    private float yMovement;
    private float yStart;
    /// <summary>
    /// yTarget is the bob amplitude. Its sign gives the current direction and flips at each end of
    /// the swing.
    /// </summary>
    private float yTarget = 1;

    /// <summary>
    /// The step is added once per frame, so the bob speed depends on the frame rate.
    /// </summary>
    private float yIncrement = 0.05f;

    public bool IsSummoned {
        get { return finishedSummon; }
    }

    protected void Awake() {
        Eve.Listen<E_RoundState>(GameplayState, this);
    }

    void OnEnable() {
        StartCoroutine(SummonFX());
        alpha = 0;
        finishedSummon = false;
        startSummon = false;

        yTarget = 1;
        yStart = 0;
        yMovement = 0;
        ghostSprite.color = new Color(ghostSprite.color.r, ghostSprite.color.g, ghostSprite.color.b, alpha);
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        Eve.CancelListener(this, "Asmund");
    }

    protected void Start() {
        // The state machine is built here, before the first Update uses it.
        CreateStateMachine();
        combat.Init(gameplayManager);
        finishedSummon = false;
    }

    protected override void Update() {
        // Nothing advances while the game is paused or Asmund is inactive, including the summon
        // fade.
        if (GamePlayManager.GameIsPaused || !isActive) {
            return;
        }

        stateMachine.UpdateStateMachine(Time.deltaTime);

        if (startSummon) {
            if (ghostSprite.color.a < 1) {
                // Each 0.05-second step adds 0.1 alpha, so about ten steps make the ghost opaque.
                // Its y scale follows alpha up to 1, and its local y rises from -1.39 at the first
                // step to about -0.49.
                if (Time.time - summonTimer > 0.05f) {
                    alpha += 0.1f;
                    FadeGhost(alpha);
                    ghost.localScale = new Vector3(ghost.localScale.x, alpha);
                    ghost.localPosition = new Vector3(ghost.localPosition.x, -1.5f + (alpha + 0.01f));
                    summonTimer = Time.time;
                }
            } else {
                // The 0.3-second pause is counted from the last fade step.
                if (Time.time - summonTimer > 0.3f) {
                    foreach (GameObject ghostFX in endingState.ghostFXs) {
                        ghostFX.SetActive(true);
                    }
                    // The bob is centred on wherever the fade-in left the ghost.
                    yStart = ghost.localPosition.y;
                    Eve.TriggerEvent(new E_GameIsPaused(false, true));
                    SpecialAttackAction();
                    lifeTimer = Time.time;
                    startSummon = false;
                    finishedSummon = true;
                }
            }
        }

        if (finishedSummon) {
            GhostBaseMovement();
            // Seven seconds after the summon completes, Asmund moves to the ending state. Clearing
            // finishedSummon stops both the bob and this check.
            if (Time.time - lifeTimer > 7) {
                stateMachine.ChangeState<AsmundEndingState>();
                finishedSummon = false;
            }
        }
    }

    public void SpecialAttackAction() {
        combat.DoCauseFear();
    }

    public void FadeGhost(float alpha) {
        ghostSprite.color = new Color(ghostSprite.color.r, ghostSprite.color.g, ghostSprite.color.b, alpha);
    }

    protected override void GameCompleted() {
        // Marks Asmund inactive so Update returns early, then hides the ghost.
        isActive = false;
        endingState.DisableGhost();
    }

    protected override void GameLost() {
        base.GameLost();
        endingState.DisableGhost();
    }

    private void GhostBaseMovement() {
        Vector3 currentPosition = ghost.localPosition;
        // Example: with yStart 0 and yTarget 1, the ghost climbs 0.05 per frame until its y
        // reaches 1. yTarget then becomes -1 and the ghost descends until y is at or below -1,
        // swinging about one unit either side of yStart.
        float target = yStart + yTarget;

        if (yTarget > 0) {
            if (currentPosition.y < target) {
                ghost.localPosition = new Vector3(currentPosition.x, yStart + yMovement);
                yMovement += yIncrement;
            } else {
                yTarget = -yTarget;
            }
        } else {
            if (currentPosition.y > target) {
                ghost.localPosition = new Vector3(currentPosition.x, yStart + yMovement);
                yMovement -= yIncrement;
            } else {
                yTarget = -yTarget;
            }
        }
    }

    private void CreateStateMachine() {
        stateMachine = new StateMachine();
        moveState.Init(stateMachine, this);
        attackState.Init(stateMachine, this);
        endingState.Init(stateMachine, this);
        stateMachine.AddState<AsmundMoveState>(moveState);
        stateMachine.AddState<AsmundAttackState>(attackState);

        stateMachine.AddState<AsmundEndingState>(endingState);
        stateMachine.SetState<AsmundMoveState>();
    }

    void GameplayState(BaseEvent bEvent) {
        E_RoundState m = bEvent as E_RoundState;

        // Only a player resurrection reactivates Asmund and returns it to the move state; other
        // round states are ignored.
        if (m.State == RoundState.PLAYER_RESSURECTED) {
            isActive = true;
            stateMachine.ChangeState<AsmundMoveState>();
        }
    }

    private IEnumerator SummonFX() {
        yield return new WaitForSeconds(0.4f);
        alpha = 0;
        ghostSprite.color = new Color(ghostSprite.color.r, ghostSprite.color.g, ghostSprite.color.b, alpha);
        ghostSprite.enabled = true;
        int xMod = 2;
        // Any direction other than right counts as left. The ghost appears two units to that side
        // and 3.5 units up.
        if (direction != Vector3.right) {
            xMod = -2;
        }
        transform.position = new Vector3(transform.position.x + xMod, transform.position.y + 3.5f);
        summonTimer = Time.time;
        startSummon = true;
    }
}
