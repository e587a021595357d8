/*
 * Root of the in-game HUD. Init stretches it over its parent, caches the canvas and sets up the
 * weapon wheel, the health and beast bar and the controls. The pause button opens a pause panel
 * that depends on the active scene, and Activate shows or hides the HUD by enabling or disabling
 * the canvas.
 */
using UnityEngine;

public class UIGamePlay : MonoBehaviour, EventListener
{
    public UIHealthAndBeastBar healthAndBeast;

    [HideInInspector]
    public UIIllumi uiIllumi;
    public UIWheel uiWheel;
    public UIScore score;
    public UICombo combo;
    public UIControlsManager controls;

    public GameObject pauseButton;
    public Canvas canvas;

    RectTransform rectTransform;

    GameManager gameManager;

    public void Init(GameManager gameManager) {
        this.gameManager = gameManager;

        rectTransform = GetComponent<RectTransform>();

        // Zero offsets make the rect fill its anchors, which stretches the HUD over its parent
        // when the anchors span it.
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;

        // Replaces any canvas set in the Inspector with the one on this object, which Activate
        // relies on.
        canvas = GetComponent<Canvas>();

        uiWheel.Init();
        healthAndBeast.Init(gameManager);
        controls.Init(gameManager);
    }

    public void PauseButtonPressed() {
        gameManager.soundManager.PlayFXSound(UIAudio.General);


        // The "Challenges" scene gets its own pause panel, and every other scene gets the general
        // one.
        if (LoadingManager.ActiveScene != "Challenges")
            gameManager.views.panelManager.LoadPanel("Pause Panel");
        else
            gameManager.views.panelManager.LoadPanel("Challenge Pause Panel");

    }   

    public void Activate(bool state) {
        // Disabling only the canvas hides the HUD while its scripts keep running.
        canvas.enabled = state;
    }
}
