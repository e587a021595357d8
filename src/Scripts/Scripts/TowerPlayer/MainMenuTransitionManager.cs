/*
 * Plays a two-shutter curtain transition over the main menu using LeanTween. Init records each
 * shutter's resting (hidden) position and derives its shown position by shifting it by its own
 * height. PlayTransition brings the canvas forward, shows a logo chosen by TransitionID and slides
 * both shutters in. When the bottom tween ends, the caller's panel-opening callback runs; after a
 * hold delay the shutters slide back, the sort order is restored and OnTransitionComplete fires. A
 * PanelHelper carries the panel ID and parameters through both tween callbacks.
 */
using System;
using UnityEngine;
using StrUtil.Easing;
using UI = UnityEngine.UI;

[Serializable]
public class Transition
{
    public TransitionID transitionID;
    public Sprite sprite;
}

public class MainMenuTransitionManager : MonoBehaviour
{
    public RectTransform topPart;
    public RectTransform bottomPart;

    public UI.Image logo;

    public delegate void AnimationDelegate(MainMenuPanelID ID);
    public delegate void OpenPanelDelegate(MainMenuPanelID ID, object[] parameter);
    public event OpenPanelDelegate OnOpenAnimationComplete;
    public event AnimationDelegate OnTransitionComplete;

    public LeanTweenType transitionAnimation;
    public LeanTweenType exitTranstionAnimation;

    public float speed = 0.5f;

    public float transitionHoldDelay = 0.5f;

    public Transition[] transitionLogos;

    public Canvas canvas;

    public AudioPrefab audioPrefab;
    int initialCanvasIndex;

    public void Init(GameManager gameManager)
    {
        initialCanvasIndex = canvas.sortingOrder;
        soundManager = gameManager.soundManager;
        
		logo.enabled = false;
        topHidePos = topPart.localPosition;
        bottomHidePos = bottomPart.localPosition;

        // Example: a top part at y = 600 with height 200 shows at y = 400, while the bottom part
        // moves up by its own height instead.
        topShowPos = new Vector3(topHidePos.x, topHidePos.y - topPart.sizeDelta.y, topHidePos.z);
        bottomShowPos = new Vector3(bottomHidePos.x, bottomHidePos.y + bottomPart.sizeDelta.y, bottomHidePos.z);
    }

    public void PlayTransition(MainMenuPanelID id, object[] parameter, TransitionID transitionID, OpenPanelDelegate openPanel)
    {
        PanelHelper helper = new PanelHelper(id, parameter);

        ChooseLogo(transitionID);

        // Assignment replaces any earlier subscriber, so just the latest caller's callback runs.
        OnOpenAnimationComplete = openPanel;
        // A high sort order draws the curtain over canvases with lower orders until
        // CloseAnimationCompleted restores the saved value.
        canvas.sortingOrder = 1000;
        LeanTween.moveLocalY(topPart.gameObject, topShowPos.y, speed).setEase(transitionAnimation);
        LeanTween.moveLocalY(bottomPart.gameObject, bottomShowPos.y, speed).setOnComplete(OpenAnimationCompleted).setOnCompleteParam(helper).setEase(transitionAnimation);
    }

    /// <summary>
    /// If several entries share the ID, the last match wins. With no match, the previous sprite
    /// stays, but the logo is still enabled.
    /// </summary>
    void ChooseLogo(TransitionID id)
    {
        foreach (var item in transitionLogos)
        {
            if (item.transitionID == id)
            {
                logo.sprite = item.sprite;
            }
        }
        logo.enabled = true;
    }

    void OpenAnimationCompleted(object helperObject)
    {
        PanelHelper helper = helperObject as PanelHelper;

        if (audioPrefab != null)
        {
            soundManager.PlayFXSound(audioPrefab, false);
        }

        if (OnOpenAnimationComplete != null)
            OnOpenAnimationComplete(helper.id, helper.parameter);

        LeanTween.moveLocalY(topPart.gameObject, topHidePos.y, speed).setEase(exitTranstionAnimation).setDelay(transitionHoldDelay);
        LeanTween.moveLocalY(bottomPart.gameObject, bottomHidePos.y, speed).setEase(exitTranstionAnimation).setDelay(transitionHoldDelay).setOnComplete(CloseAnimationCompleted).setOnCompleteParam(helper);
    }

	void CloseAnimationCompleted (object helperObject)
	{
		PanelHelper helper = helperObject as PanelHelper;

        canvas.sortingOrder = initialCanvasIndex;
		OnOpenAnimationComplete = null;
        logo.enabled = false;
		if(OnTransitionComplete != null)
            OnTransitionComplete(helper.id);
	}

    class PanelHelper
    {
        public MainMenuPanelID id;
        public object[] parameter;

        public PanelHelper(MainMenuPanelID ID, object[] Parameter)
        {
            id = ID;
            parameter = Parameter;
        }
    }

    Vector3 topShowPos;
    Vector3 bottomShowPos;

    Vector3 topHidePos;
    Vector3 bottomHidePos;

    SoundManager soundManager;
}
