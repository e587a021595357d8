/*
 * Popup shown at the end of the story that animates in at Start. One button loads the
 * "SlaughterHouse" scene, and closing it loads the main menu once the out animation finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndOfStory : PopUp
{
    public PopUpAnimation popUpAnimation;

    void Start() {
        popUpAnimation.AnimationIn();
    }

    public void WhatsNext() {
        LoadingManager.LoadScene("SlaughterHouse");
    }

    public override void Close() {
        // Logs the close as a return home before starting the animation.
        EventBuilder.Build(AdCategories.IS.WHAT_NEXT_POPUP, AdActions.IS.HOME);

        // The main menu loads from the animation's callback, so the scene change waits for the out
        // animation. base.Close then runs right after the animation is started.
        popUpAnimation.AnimationOut(ClosePopUp);

        base.Close();
    }

    void ClosePopUp() {
        LoadingManager.LoadScene("Main Menu");
    }
}
