/*
 * Settings control that switches between right-handed and left-handed controls. It loads the saved
 * side when shown, logs each change and saves the side when hidden. FlipImage moves a preview
 * joystick and greys out the button for the current side.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlipControls : MonoBehaviour
{
    /// <summary>
    /// Horizontal offset of the preview joystick, positive for right-handed and negative for
    /// left-handed.
    /// </summary>
    const float moveValue = 25f;
    public Button leftButton, rightButton;
    public Image joystick;
   
    bool controlsSide;

    void OnEnable() {
        controlsSide = PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.rightHandedControls;

        FlipImage(controlsSide);
    }

    /// <summary>
    /// The choice is saved only when the panel closes, not on each flip.
    /// </summary>
    void OnDisable() {
        PrefabMonoSingleton<GameManager>.Instance.gameLoader.SaveControlSettings(controlsSide);
    }

    public void Flip() {
        controlsSide = !controlsSide;

        if (controlsSide)
        {
            EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.SET_CONTROLS_RIGHT);
        }
        else
        {
            EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.SET_CONTROLS_LEFT);
        }

        FlipImage(controlsSide);
    }

    void FlipImage(bool isRightHand) {
        Vector2 temp = joystick.rectTransform.anchoredPosition;

        // The button for the current side is disabled and greyed, so only the other side can be
        // chosen.
        if (isRightHand) {
            temp.x = moveValue;
            leftButton.interactable = false;
            rightButton.interactable = true;
            leftButton.targetGraphic.color = Color.gray;
            rightButton.targetGraphic.color = Color.white;
        } else {
            temp.x = -moveValue;
            leftButton.interactable = true;
            rightButton.interactable = false;
            leftButton.targetGraphic.color = Color.white;
            rightButton.targetGraphic.color = Color.gray;
        }

        joystick.rectTransform.anchoredPosition = temp;
    }
}
