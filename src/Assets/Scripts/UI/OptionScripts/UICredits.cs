/*
 * Scrolls a credits transform upward at a set speed, doubled while the first finger touches the
 * screen. The back button restores the start position and speed before opening the support panel.
 */
using UnityEngine;

public class UICredits : MainMenuPanel
{
    public float scrollSpeed;    
    public Transform scrollingCredits;

    /// <summary>
    /// Base and doubled speeds saved in Init. Both are 0 until Init runs, so a touch before then
    /// stops the scroll.
    /// </summary>
    float initialSpeed;
    float fastSpeed;
    float targetPosition;
    Vector3 initialPosition;

    void Update() {
        foreach (Touch touch in Input.touches) {
            // Only the first touch changes the speed, so other fingers do not.
            if (touch.fingerId == 0) {
                if (touch.phase == TouchPhase.Began) {
                    scrollSpeed = fastSpeed;
                }

                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                    scrollSpeed = initialSpeed;
                }
            }
        }
      
        // The speed is in world units per second, so the scroll does not depend on frame rate.
        scrollingCredits.position += new Vector3(0, Time.deltaTime * scrollSpeed, 0);
    }

    public override void Init(MainMenuManager mainMenuManager) {
        base.Init(mainMenuManager);

        initialPosition = scrollingCredits.position;
        initialSpeed = scrollSpeed;
        // For example, a scrollSpeed of 30 gives 60 while the screen is held.
        fastSpeed = scrollSpeed * 2;
    }

    public void BackButton() {
        // Resets position and speed so the credits start from the top next time the panel opens.
        scrollingCredits.position = initialPosition;
        scrollSpeed = initialSpeed;
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SUPPORT);
    }
}
