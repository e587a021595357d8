using System;
using UnityEngine;

public class GetBundleID : MonoBehaviour {

    protected static string m_bundleVersion;

    public static string BundleVersion
    {
        get
        {
            if (string.IsNullOrEmpty(m_bundleVersion))
            {
                GetAndroidVersionInfo();
            }

            return m_bundleVersion;
        }
    }

    protected static void GetAndroidVersionInfo()
    {
        AndroidJavaClass unityPlayer;
        AndroidJavaObject apkVersion = null;

        string v = string.Empty;

        try
        {
            AndroidJNI.AttachCurrentThread();
            unityPlayer = new AndroidJavaClass("com.ValvoDor.unityPlugin.ApkVersion");
            AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            apkVersion = player.GetStatic<AndroidJavaObject>("currentActivity");
            v = unityPlayer.CallStatic<string>("getApplicationVersionName", apkVersion);

        }
        catch (Exception)
        {
            v = "-1";
        }

        m_bundleVersion = v;
    }
}
