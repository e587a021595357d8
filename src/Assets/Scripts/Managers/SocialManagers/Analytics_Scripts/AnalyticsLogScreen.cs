/*
 * Logs the Inspector-assigned screen once, when the component starts.
 */
using UnityEngine;

public class AnalyticsLogScreen : MonoBehaviour 
{
    public ScreenNames.IS screen;

    void Start()
    {
        EventBuilder.Build(screen);
    }
}
