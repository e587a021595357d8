/*
 * Owns the player's forms and swaps between them: the main OBROTRA character, a BEAST form loaded
 * one frame later, and extra forms instantiated when the weapons event names them. Init registers
 * the Eve listeners and starts spawning through the gameplay manager's coroutine runner. Change
 * reacts to transformation events by hiding and showing forms, toggling pause and controls, and
 * moving camera focus through SetPlayerInstance. ENABLE_BEAST and ENABLE_OBROTRA finish by raising
 * a further event (BEAST after a delay, OBROTRA at once), while ENABLE_COCK finishes in a delayed
 * coroutine. Round dismisses forms when a round ends or all enemies die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PlayerManager : EventListener
{
    private const string playerFormsPath = "Prefabs/Playerforms/";

    /// <summary>
    /// True from when a special form takes over until it is dismissed; only Change sets it.
    /// </summary>
    public static bool IsTransformationOn { get; private set; }
    /// <summary>
    /// Last state received by Change, including transient ENABLE_ and DISABLE_ values; Round
    /// compares it with OBROTRA to decide whether a form still needs dismissing.
    /// </summary>
    public static OBROTRAState StateOfOBROTRA { get; private set; }

    private Player obrotra;
    private Beast beast;
    private Asmund asmund;
    private GiantCock cock;
    /// <summary>
    /// Created once in Init and handed to both the main character and BEAST, so the two forms share
    /// one combo object.
    /// </summary>
    private Combo combo;

    private GamePlayManager gameplayManager;
    
    /// <summary>
    /// The form currently under control; Round calls it on GAME_STARTED, so it acts on whichever
    /// form is current.
    /// </summary>
    public PlayerBase Player { get; set; }

    public void Init(GamePlayManager gameplayManager)
    {
        Eve.Listen<E_TransformToBeastMode>(Change, this);
        Eve.Listen<E_RoundState>(Round, this);
        Eve.Listen<E_GameplayInitWeapons>(CheckForExtraPlayerForms, this);
        this.gameplayManager = gameplayManager;
        combo = new Combo();
        gameplayManager.StartCoroutine(SpawnPlayer());
    }

    /// <summary>
    /// A null argument is ignored, so a failed load leaves the previous form and camera target in
    /// place.
    /// </summary>
    public void SetPlayerInstance(PlayerBase player)
    {
        if(player != null)
        {
            this.Player = player;
            gameplayManager.CameraManager.CameraFollow.SetCameraToFollow(player.transform);
        }
    }

    #region Spawn Initial OBROTRA

    /// <summary>
    /// Reuses a Player already in the scene; only when none exists is one instantiated and
    /// positioned from the level info.
    /// </summary>
    private void InitializePlayer()
    {
        Player player = Object.FindObjectOfType<Player>();
        if(player != null)
        {
            obrotra = player;
            player.Init(gameplayManager, combo);
            SetPlayerInstance(player);
        }else
        {
            LoadOBROTRA();
        }
    }

    private void LoadOBROTRA()
    {
        obrotra = LoadFormsFromResources("OBROTRA") as Player;

        if (obrotra != null)
        {

            obrotra.gameObject.SetActive(true);
            obrotra.Init(gameplayManager, combo);
            // With level info the character starts at the level's start position and is moved
            // offscreen when the level asks for it; without it, at the origin.
            if (gameplayManager.LevelInfo != null)
            {
                obrotra.transform.position = gameplayManager.LevelInfo.playerStartingPosition;
                if(gameplayManager.LevelInfo.hidePlayerOnStart)
                {
                    obrotra.PlaceOffscreen();
                }
            }
            else
            {
                obrotra.transform.position = Vector3.zero;
            }

            SetPlayerInstance(obrotra);
        }
    }

    #endregion

    private void LoadBeast()
    {
        beast = LoadFormsFromResources("BEAST") as Beast;

        if (beast != null)
        {
             // BEAST stays inactive until the BEAST state shows it.
             beast.gameObject.SetActive(false);
            beast.Init(gameplayManager, combo);
        }
    }

    /// <summary>
    /// instatiate from resources
    /// </summary>
    private PlayerBase LoadFormsFromResources(string form)
    {
        // The path is the fixed folder plus the form name, e.g. "Prefabs/Playerforms/BEAST";
        // callers cast the copy with as, so a prefab of the wrong type yields null and is skipped.
        PlayerBase characterPrefab = Resources.Load<PlayerBase>(playerFormsPath + form);
        return Object.Instantiate(characterPrefab);
    }

    #region Load Player forms

    /// <summary>
    /// Runs each time the weapons event is raised, including after resurrection, and instantiates a
    /// fresh form for each weapon whose name matches exactly, e.g. "ASMUND".
    /// </summary>
    private void CheckForExtraPlayerForms(BaseEvent bEvent)
    {
        E_GameplayInitWeapons eventGameplayWeaponsInit = bEvent as E_GameplayInitWeapons;

        foreach (string weapon in eventGameplayWeaponsInit.Weapons)
        {
            if (weapon == "COCK SOCK")
            {
                cock = LoadFormsFromResources(weapon) as GiantCock;
                if (cock != null)
                {
                    cock.Init(gameplayManager);
                    cock.gameObject.SetActive(false);
                }
            }


            if (weapon == "ASMUND")
            {
                asmund = LoadFormsFromResources(weapon) as Asmund;
                if (asmund != null)
                {
                    asmund.Init(gameplayManager);
                    asmund.gameObject.SetActive(false);
                }
            }
        }
        
    }

    #endregion

    #region Change Character Forms

    private void Change(BaseEvent bEvent)
    {
        // Stored before the switch, so a transient value such as ENABLE_BEAST is what Round sees
        // until the follow-up event arrives.
        E_TransformToBeastMode transformToBeastModeEvent = (E_TransformToBeastMode)bEvent;
        StateOfOBROTRA = transformToBeastModeEvent.State;
        switch (transformToBeastModeEvent.State)
        {
            // Pauses the game, turns controls off, unequips weapons and plays the change
            // animation; 1.4 seconds later the coroutine raises BEAST, which lands in the next
            // case.
            case OBROTRAState.ENABLE_BEAST:
                obrotra.TransformTo(OBROTRAState.BEAST);
                obrotra.PlayerAnimator.BeastMode(OBROTRAState.BEAST);
                Eve.TriggerEvent(new E_GameIsPaused(true));
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
                Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.BEAST_HYPER));
                Eve.TriggerEvent(new E_UnEquipWeapons());
                gameplayManager.StartCoroutine(PlayerToBeastAnimation(1.4f));
                break;
            // Shows BEAST at the main character's position and facing, gives it the camera,
            // unpauses and then hides the main character.
            case OBROTRAState.BEAST:
                if (beast != null)
                {
                    beast.gameObject.SetActive(true);
                    // Flips BEAST only when the two forms face different ways, so it keeps the
                    // main character's facing.
                    if (obrotra.Direction != beast.Direction)
                    {
                        beast.Flip();
                    }

                    beast.transform.position = obrotra.transform.position;
                    SetPlayerInstance(beast);
                }
                IsTransformationOn = true;
                Eve.TriggerEvent(new E_GameIsPaused(false, true));
                Eve.TriggerEvent(new E_ChangeControls(Controls.SPECIAL_FORM_ON));
                obrotra.gameObject.SetActive(false);
                break;
            // BEAST is disabled and the main character placed at its position only while BEAST is
            // active; the OBROTRA event is raised in either case, so the return sequence always
            // runs.
            case OBROTRAState.ENABLE_OBROTRA:
                if(beast != null && beast.isActiveAndEnabled)
                {
                    beast.DisableBeast();
                    obrotra.TransformToPlayer(beast.transform.position);
                }
                IsTransformationOn = false;
                Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.OBROTRA));
                break;
            case OBROTRAState.OBROTRA:
                // Turns the main character to match the way BEAST was facing, then hands controls
                // and camera back.
                obrotra.TransformTo(OBROTRAState.OBROTRA);
                if (obrotra.Direction != beast.Direction)
                {
                    obrotra.Flip();
                }
                Eve.TriggerEvent(new E_ChangeControls(Controls.SPECIAL_FORMS_OFF));
                SetPlayerInstance(obrotra);
                break;                                                                                                                                                                                                                                                                                                  
            // The main character turns invisible at once; the giant form takes control 0.5 seconds
            // later in SummonCock.
            case OBROTRAState.ENABLE_COCK:
                Eve.TriggerEvent(new E_GameIsPaused(true));
                Eve.TriggerEvent(new E_ChangeControls(Controls.SPECIAL_FORM_ON));
                obrotra.PlayerIsInvisible(true);
                IsTransformationOn = true;
                gameplayManager.StartCoroutine(SummonCock(0.5f));
                break;
            // Restores the main character, its special-weapon hand sprite when one is set and its
            // return animation, then gives controls and camera back.
            case OBROTRAState.DISABLE_COCK:
                if(cock != null)
                {
                    cock.gameObject.SetActive(false);
                    cock.isActive = false;
                }
                obrotra.gameObject.SetActive(true);
                obrotra.isActive = true;
                IsTransformationOn = false;
                if(obrotra.weaponManager.SpecialWeaponBehaviour != null)
                {
                    obrotra.weaponManager.rightHand.sprite = obrotra.weaponManager.SpecialWeaponBehaviour.rightHand;
                }
                obrotra.PlayerAnimator.SetTrigger("ReturnCock");
                obrotra.PlayerIsInvisible(false);
                Eve.TriggerEvent(new E_ChangeControls(Controls.SPECIAL_FORMS_OFF));
                SetPlayerInstance(obrotra);
                break;
            // Unlike BEAST, ASMUND appears at once with no pause or delay, at the main character's
            // local position.
            case OBROTRAState.ENABLE_ASMUND:
                Eve.TriggerEvent(new E_ChangeControls(Controls.SPECIAL_FORM_ON));
                if (asmund != null)
                {
                    asmund.transform.localPosition = obrotra.transform.localPosition;
                    asmund.gameObject.SetActive(true);
                    asmund.isActive = true;
                    SetPlayerInstance(asmund);
                }
                obrotra.isActive = false;
                IsTransformationOn = true;
                obrotra.PlayerIsInvisible(true);

                break;
            case OBROTRAState.DISABLE_ASMUND:
                if (asmund != null)
                {
                    asmund.gameObject.SetActive(false);
                    asmund.isActive = false;
                }
                obrotra.gameObject.SetActive(true);
                obrotra.isActive = true;
                IsTransformationOn = false;
                Eve.TriggerEvent(new E_ChangeControls(Controls.SPECIAL_FORMS_OFF));
                SetPlayerInstance(obrotra);
                obrotra.ActivateFakeDeath(false);
                obrotra.PlayerIsInvisible(false);
                break;
        }
    }

    #endregion

    #region Round States

    private void Round(BaseEvent bEvent)
    {
        E_RoundState eventRound = bEvent as E_RoundState;
        switch (eventRound.State)
        {
            case RoundState.GAME_STARTED:
                Player.PlaceOnscreen();
                break;
            case RoundState.ALL_ENEMIES_DIED:
                // Any state other than OBROTRA, transient ones included, starts the return
                // sequence.
                if (StateOfOBROTRA != OBROTRAState.OBROTRA)
                {
                    Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_OBROTRA));
                }
                break;
            // Both end states hide any special form still active and give controls and camera back
            // to the main character.
            case RoundState.GAME_COMPLETED:
            case RoundState.GAME_LOST:
                if(beast != null && beast.gameObject.activeSelf)
                {
                    beast.gameObject.SetActive(false);
                }
                if (asmund != null && asmund.gameObject.activeSelf)
                {
                    asmund.gameObject.SetActive(false);
                }
                if (cock != null && cock.gameObject.activeSelf)
                {
                    cock.gameObject.SetActive(false);
                }
                Eve.TriggerEvent(new E_ChangeControls(Controls.SPECIAL_FORMS_OFF));
                SetPlayerInstance(obrotra);              
                break;
            case RoundState.PLAYER_RESSURECTED:
                // Re-raises the saved equipped weapons, so CheckForExtraPlayerForms loads the
                // extra forms again.
                List<string> weapons = gameplayManager.GameManager.gameLoader.GameData.equipedWeapons.ToList<string>();
                Eve.TriggerEvent(new E_GameplayInitWeapons(weapons));
                break;
        }
    }

    #endregion
    #region Call ienumerator functions

    /// <summary>
    /// Control passes to the giant form only after the delay, while the main character is already
    /// invisible.
    /// </summary>
    private IEnumerator SummonCock(float time)
    {
        yield return new WaitForSeconds(time);
        cock.Activate();
        obrotra.isActive = false;
        SetPlayerInstance(cock);
    }
    private IEnumerator PlayerToBeastAnimation(float duration)
    {
        yield return new WaitForSeconds(duration);
        Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.BEAST));
    }

    /// <summary>
    /// yield return 0 waits one frame, so BEAST loads only after the main character has been set
    /// up.
    /// </summary>
    private IEnumerator SpawnPlayer()
    {
        InitializePlayer();
        yield return 0;
        LoadBeast();
    }
#endregion
}
