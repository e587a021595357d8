/*
 * Starts OneSignal push notifications as a boot step. Init passes the app id, sender id and a
 * notification handler to OneSignal, asks for tag info and the push ids, then reports boot
 * complete at once without waiting for those replies. An opened notification's extra data is
 * handed to OneSignalHandler to open a view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PushHandler : IBoot
{
    private static string GCM_NUMBER = null;
    public bool isInit = false;

    #region IBoot implementation

    public Action OnBootComplete { get; set; }

    /// <summary>
    /// Part of IBoot; this boot step reports a fixed timeout value of 1.
    /// </summary>
    public float InitTimoutTime
    {
        get
        {
            return 1;
        }
    }

    public void Init(GameManager manager)
    {
        GCM_NUMBER = "YOUR_GCM_SENDER_ID";
        OneSignal.Init(APP_ID, GCM_NUMBER, this.HandleNotification);
        OneSignalHandler.GetTagsInfo();
        OneSignal.GetIdsAvailable(OneSignalHandler.PushTokenSuccess);

        // Called straight after the requests are issued, so boot does not wait for OneSignal's
        // callbacks.
        BootComplete();
    }

    public void BootComplete()
    {
        // isInit becomes true only when a completion listener is attached.
        if (OnBootComplete != null)
        {
            isInit = true;
            OnBootComplete();
        }
    }

    public void HandleLateInitilising()
    {

    }
    #endregion
    private const string APP_ID = "YOUR_ONESIGNAL_APP_ID";

    // Gets called when the player opens the notification.
    private void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {        
        // Only the additional data is used; the message text and the isActive flag are ignored.
        OneSignalHandler.OpenViewFromNotification(additionalData);             
    }
}
