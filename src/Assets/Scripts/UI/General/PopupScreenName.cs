/*
 * Logs ScreenNames.lastScreen through EventBuilder when the object is destroyed.
 */
using UnityEngine;

public class PopupScreenName : MonoBehaviour
{
	void OnDestroy()
    {
        LogScreen();
    }

    private void LogScreen()
    {
        EventBuilder.Build(ScreenNames.lastScreen);
    }
}
