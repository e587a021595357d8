/*
 * Drives a frost overlay's coverage over time while the wizard is in its frost state, and kills
 * the player once coverage is full. Init stores the wizard, the full-cover duration and the
 * overlay component. Frost, Defrost and DisableFrost set a three-way mode, and Update reads that
 * mode each frame. While freezing, Update grows a timer, and while defrosting it shrinks it;
 * coverage is always the timer divided by the duration. After the kill, Update does nothing until
 * a resurrection round event resets the timer and the coverage.
 */
using UnityEngine;

public class CameraFreeze : MonoBehaviour, EventListener
{
    private float timer;
    private float totalTime;
    private CaptainWizard wizard;
    private BlackfireStudio.Frost frostScript;
    private FrostState frostState;
    private float initialTime;
    /// <summary>
    /// Cleared by Gameover so the lethal hit is dealt once, and set back by Ressurect.
    /// </summary>
    private bool playerIsAlive = true;

    public bool IsFreezing
    {
        get { return frostState == FrostState.FROST; }
    }

    private void Update()
    {
        if (GamePlayManager.GameIsPaused || GamePlayManager.GameState != RoundState.GAME_STARTED)
            return;

        if (wizard == null || !playerIsAlive || !(wizard.CurrentState is WizardFrost))
            return;

        if (frostState == FrostState.FROST)
        {
            timer += Time.deltaTime;

            // Coverage is tested before it is set, so the frame that first reaches 1 only sets it
            // and the next frame calls Gameover. Example: with total 10, a timer of 10.02 sets
            // coverage to 1.002, and the following frame kills.
            if (frostScript.coverage < 1)
            {
                frostScript.coverage = timer / totalTime;
            }
            else
            {
                Gameover();
            }
        }
        else if (frostState == FrostState.DEFROST)
        {
            timer -= Time.deltaTime;
            frostScript.coverage = timer / totalTime;
        }
    }

    public void Init(CaptainWizard Wizard, float total)
    {
        wizard = Wizard;
        initialTime = total;
        frostScript = GetComponent<BlackfireStudio.Frost>();
        frostScript.coverage = 0;
        timer = 0;
        Eve.Listen<E_RoundState>(Ressurect, this);
    }

    public void DisableFrost()
    {
        timer = 0;
        frostState = FrostState.OFF;
        frostScript.coverage = 0;
    }

    public void Frost()
    {
        frostState = FrostState.FROST;
        // The duration passed to Init becomes the divisor that Update uses for coverage.
        totalTime = initialTime;
    }

    public void Defrost()
    {
        frostState = FrostState.DEFROST;
    }

    private void Gameover()
    {
        playerIsAlive = false;
        Player player = wizard.gameplayManager.PlayerManager.Player as Player;
        // Deals 1000 normal damage in one hit through the player's own damage path.
        player.TakeDamage(1000, DamageType.NORMAL);
    }

    private void Ressurect(BaseEvent bEvent)
    {
        var e = bEvent as E_RoundState;

        // All other round states are ignored.
        if (e.State == RoundState.PLAYER_RESSURECTED)
        {
            playerIsAlive = true;
            timer = 0;
            frostScript.coverage = 0;
        }
    }

    private enum FrostState
    {
        OFF,
        FROST,
        DEFROST
    }
}
