/*
 * Runs a grid of slots that repeatedly splits into safe and damaging slots. Init collects every
 * child GridSlot, inactive ones included, and passes each the colours, flash timing and damage
 * settings. Activate starts the cycle after initialDelay. The Update state machine waits
 * deactivateDuration in ACTIVE, then rolls a new pattern and waits in DEACTIVATED for that time
 * plus the flash time. This repeats until trapActivation patterns have run; the grid then turns
 * OFF and calls the completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GridManager : MonoBehaviour
{
    private enum State
    {
        OFF,
        DEACTIVATED,
        ACTIVE
    }

    public CanDamageID.ID _ownerId;
    public DamageType _damageType;

    public Color safeColor;
    public Color damageColor;

    public float initialDelay = 1;
    public float flashDelay = 0.1f;
    public int flashTimes = 10;
    [Range(1,12)]
    public int safeSlots = 3;
    public float deactivateDuration = 2;
    public int trapActivation = 3;

    public float _damageValue = 5;
    public float damageDelay = 0.2f;
    
    private GridSlot[] slots;
    /// <summary>
    /// The state starts as OFF, the enum's default, so Update does nothing until the delayed start
    /// sets ACTIVE.
    /// </summary>
    private State state;

    private float timer;
    private float initialDeactivateDuration;
    private int counter;
    
    private Action OnTrapCompleted;

    void Update()
    {
        if(GamePlayManager.GameIsPaused == false && GamePlayManager.GameState == RoundState.GAME_STARTED)
        {
            switch (state)
            {
                case State.ACTIVE:
                    timer += Time.deltaTime;
                    if (timer > deactivateDuration)
                    {
                        ActivateGrid();
                        counter++;
                        timer = 0;
                        state = State.DEACTIVATED;

                        // The flash time extends the wait. With deactivateDuration 2, flashDelay
                        // 0.1 and flashTimes 10, DEACTIVATED lasts 3 seconds. The value is
                        // restored from initialDeactivateDuration on returning to ACTIVE.
                        deactivateDuration += flashDelay * flashTimes;
                    }
                    break;

                case State.DEACTIVATED:
                    timer += Time.deltaTime;
                    if (timer > deactivateDuration)
                    {
                        // With trapActivation 3, three patterns are rolled before the trap
                        // completes.
                        if (counter < trapActivation)
                        {
                            timer = 0;
                            state = State.ACTIVE;
                            deactivateDuration = initialDeactivateDuration;
                        }
                        else
                        {
                            state = State.OFF;
                            Completed();
                        }
                    }
                    break;
            }
        }
    }

    public void Init(Action OnTrapCompleted)
    {
        slots = GetComponentsInChildren<GridSlot>(true);
        this.OnTrapCompleted = OnTrapCompleted;
        counter = 0;
        timer = 0;

        foreach (GridSlot slot in slots)
        {
            slot.Init(safeColor, damageColor, flashDelay, flashTimes, _ownerId, _damageValue, _damageType, damageDelay);
        }

        // The configured duration is saved here so the lengthened wait can be undone each cycle.
        initialDeactivateDuration = deactivateDuration;
    }

    public void Activate()
    {
        StartCoroutine(StartWithDelay(initialDelay));
    }

    void Completed()
    {
        if (OnTrapCompleted != null)
        {
            OnTrapCompleted();
        }
    }

    void ActivateGrid()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].Deactivate();
        }

        var tempList = slots.ToList();

        // Picks safeSlots distinct slots at random; each is removed once picked so it cannot be
        // chosen again, and every remaining slot turns damaging.
        for (int i = 0; i < safeSlots; i++)
        {
            int random = UnityEngine.Random.Range(0, tempList.Count);
            tempList[random].ActivateSafeState();
            tempList.RemoveAt(random);
        }

        for (int i = 0; i < tempList.Count; i++)
        {
            tempList[i].ActivateDamageState();
        }
    }

    private IEnumerator StartWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        state = State.ACTIVE;
    }

    
}
