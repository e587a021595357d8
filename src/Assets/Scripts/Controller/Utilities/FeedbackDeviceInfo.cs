/*
 * Builds a multi-line report of app version, device, OS, memory, processor count, device id,
 * country, system language and latest completed level, then URL-encodes it. The '+' that EscapeURL
 * produces for spaces is replaced with %20, so the text can go straight into a mailto body.
 */
using UnityEngine;

public class FeedbackDeviceInfo
{
	public static string GetInfo()
	{
		// The five leading newlines put the report below blank lines in the message body.
		string infoBody = "\n\n\n\n\n";
		infoBody += "Version : " + Application.version + "\n";

		infoBody += "Model  : " + SystemInfo.deviceModel + "\n";
		infoBody += "OS : " + SystemInfo.operatingSystem + "\n";
		infoBody +="Memory  : " + SystemInfo.systemMemorySize.ToString()+"\n";
		infoBody += "Proccesors Count: " + SystemInfo.processorCount.ToString() + "\n";
		infoBody += "UID     : " + SystemInfo.deviceUniqueIdentifier + "\n";
		infoBody += "Country : " + GameManager.Instance.geoLocation.GeoData.country +"\n";
		infoBody += "System Language : " + Application.systemLanguage + "\n";
		infoBody += "Version : " + GetBundleID.BundleVersion + "\n";
		infoBody += "Round Reached : " + GameManager.Instance.levelLoader.GetLatestCompletedLevel().sceneName + "\n";
		

		return WWW.EscapeURL(infoBody).Replace("+", "%20");
	}
}
