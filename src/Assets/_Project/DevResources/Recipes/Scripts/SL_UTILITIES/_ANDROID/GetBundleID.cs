/*
 * Reads the app's version name once through a Java plugin on Android and keeps it in a static
 * field that BundleVersion returns on later reads.
 */
using System;
using UnityEngine;

public class GetBundleID : MonoBehaviour {

    protected static string m_bundleVersion;

    public static string BundleVersion
    {
        get
        {
            // A failed lookup stores "-1", which is not empty, so it is never retried. Only an
            // empty version name makes the next read call the plugin again.
            if (string.IsNullOrEmpty(m_bundleVersion))
            {
                GetAndroidVersionInfo();
            }

            return m_bundleVersion;
        }
    }

    protected static void GetAndroidVersionInfo()
    {
        AndroidJavaClass apkVersionPlugin;
        AndroidJavaObject currentActivity = null;

        string v = string.Empty;

        try
        {
            AndroidJNI.AttachCurrentThread();
            apkVersionPlugin = new AndroidJavaClass("com.ValvoDor.unityPlugin.ApkVersion");
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            v = apkVersionPlugin.CallStatic<string>("getApplicationVersionName", currentActivity);

        }
        catch (Exception)
        {
            v = "-1";
        }

        m_bundleVersion = v;
    }
}
