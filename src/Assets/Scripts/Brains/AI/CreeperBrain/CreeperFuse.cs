/*
 * Drives a creeper's fuse bar. Init subscribes to pause and round-state events and records the
 * fire icon's start position and the base burn time, and StartBurning resets and starts the burn.
 * Update fills the bar over time while gameplay runs and slides the fire icon along it. The burn
 * time shortens while the player is close, and when the bar is full the creeper is told to
 * explode. Pause events save and restore progress through currentFill and startTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreeperFuse : MonoBehaviour, EventListener
{
    public Image fuse;
    public Vector2 burnPosition;
    public RectTransform fireRectTransform;    
    public float totalBurnTime = 5f;    
    public float distanceThreshold = 15f;
    public int dividend = 50;
    public float fuseSpeedModifier = 0.25f;

    public bool FuseIsActive
    {
        get
        {
            return start;
        }
    }

    private bool start;
    private CreeperBrain creeper;
    private float startTime;
    private Vector2 startingPosition;
    private Transform playerTransform;
    private float currentFill;
    /// <summary>
    /// Holds the configured totalBurnTime so each StartBurning can restore it after Update has
    /// shortened it.
    /// </summary>
    private float baseBurnTime;

    public void Init(CreeperBrain brain, Transform playerTransform) {
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
        Eve.Listen<E_RoundState>(GameplayState, this); 
        this.playerTransform = playerTransform;
        startingPosition = fireRectTransform.anchoredPosition;
        baseBurnTime = totalBurnTime;
        creeper = brain;
    }

    public void StartBurning() {
        start = true;
        startTime = Time.time;
        currentFill = 0;
        totalBurnTime = baseBurnTime;
    }

    void Update()
    {
        if (!GamePlayManager.GameIsPaused && GamePlayManager.GameState == RoundState.GAME_STARTED && start == true)
        {
            if (fuse.fillAmount < 1f)
            {                
                // The Mathf.Epsilon floor keeps the division below from reaching zero.
                totalBurnTime = Mathf.Max(totalBurnTime - GetDistanceModifier() * Time.deltaTime, Mathf.Epsilon);

                // Fill is the stored progress plus elapsed time over burn time, clamped by Lerp to
                // 0..1; for example, with 5 s and no shortening, 2.5 s in gives 0.5.
                fuse.fillAmount = currentFill + Mathf.Lerp(0, 1, ((Time.time-startTime) / totalBurnTime));

                fireRectTransform.anchoredPosition = Vector2.Lerp(startingPosition, burnPosition, fuse.fillAmount);
            }
            else
            {
                creeper.Explode();
                start = false;
            }
        }
    }

    #region Void Methods
    void OnDestroy() {
        Eve.CancelListener(this, "CreeperFuse");
    }

    private float GetDistanceModifier()
    {
        float absoluteValue = WithinRange();
        // A result of 0 from WithinRange means out of range, so the burn time is not shortened.
        if (absoluteValue == 0)
        {
            return 0;
        }
        else
        {
            absoluteValue = Mathf.Abs((distanceThreshold - absoluteValue) / dividend);
            absoluteValue = absoluteValue > fuseSpeedModifier ? fuseSpeedModifier : absoluteValue;
        }
        absoluteValue = fuseSpeedModifier;
        return absoluteValue;
    }

    /// <summary>
    /// Returns the horizontal distance when the player is within distanceThreshold on x and within
    /// 1.5 times it on y, otherwise 0. With a threshold of 15, a gap of 10 across and 20 up gives
    /// 10, while 23 up gives 0.
    /// </summary>
    private float WithinRange()
    {
        if (Mathf.Abs(this.transform.position.y - playerTransform.position.y) > distanceThreshold*1.5f)
        {
            return 0;
        }

        float xPos = Mathf.Abs(this.transform.position.x - playerTransform.position.x);

        if (xPos < distanceThreshold)
        {
            return xPos;
        }
        else
        {
            return 0;
        }
    }

    private void GameIsPaused(BaseEvent bEvent) {
        E_GameIsPaused value = bEvent as E_GameIsPaused;
        if (value.PauseGame) {            
            currentFill = fuse.fillAmount;
        } else {
            startTime = Time.time + currentFill;
        }
    }

    private void GameplayState(BaseEvent bEvent) {
        E_RoundState value = bEvent as E_RoundState;
        if(value.State == RoundState.PLAYER_DIED) {
            currentFill = fuse.fillAmount;
        }
    }

    #endregion
}
