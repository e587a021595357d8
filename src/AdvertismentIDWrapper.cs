/*
 * On Android, reads the device advertising ID by getting the current Unity activity through JNI,
 * passing it to the Google Play services AdvertisingIdClient, and returning getId from the result.
 */
using UnityEngine;

public class AdvertismentIDWrapper {

	public static string AdvertismentID(){
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass advertisingClient = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
		AndroidJavaObject adIdClass = advertisingClient.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
		
		return adIdClass.Call<string>("getId").ToString();
	}
}
