using System;
using UnityEngine;

//Counts the hits the player lands in a row; shared by OBROTRA and the BEAST
public class Combo
{
    public enum ComboPhase
    {
        START,
        COMBO,
        CRITICAL,
        FAIL
    }

    private const float comboTime = 1.5f;
    private const int criticalHit = 3;
    private const float criticalMultiplier = 1.5f;

    public event Action ComboSuccess;
    public event Action ComboFailed;

    private int comboCount;
    private int maxHits = 18;
    private bool loop = true;
    private float timer;
    private bool isPaused;

    public int ComboCount
    {
        get { return comboCount; }
    }

    //Which attack animation of the current weapon plays next
    public int ComboCountForAnimation
    {
        get
        {
            if (loop)
            {
                return comboCount % maxHits;
            }

            return Mathf.Min(comboCount, maxHits);
        }
    }

    public void ComboIncrease()
    {
        comboCount++;
        timer = 0;

        if (ComboSuccess != null)
        {
            ComboSuccess();
        }
    }

    //Called every frame: the combo fails when no hit lands in time
    public void ComboFailCheck()
    {
        if (comboCount > 0 && !isPaused)
        {
            timer += Time.deltaTime;

            if (timer > comboTime)
            {
                ComboBreak();
            }
        }
    }

    public void ComboBreak()
    {
        if (comboCount > 0 && ComboFailed != null)
        {
            ComboFailed();
        }

        comboCount = 0;
        timer = 0;
    }

    //Every third hit is a critical one
    public float ApplyDamageMultiplier(float damage)
    {
        if (comboCount > 0 && comboCount % criticalHit == 0)
        {
            return damage * criticalMultiplier;
        }

        return damage;
    }

    public void Pause(bool paused)
    {
        isPaused = paused;
    }

    public void SetMaxHitCombo(bool loop, int maxHits)
    {
        this.loop = loop;
        this.maxHits = maxHits;
    }
}
