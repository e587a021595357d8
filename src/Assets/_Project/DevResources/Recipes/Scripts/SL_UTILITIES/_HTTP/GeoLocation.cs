/*
 * Downloads location data (IP, country, region, city, zip, time zone, coordinates) as JSON from a
 * web endpoint on a coroutine, parses it into a GeoLocationData and raises a static event with the
 * result. RequestGeolocationData starts Request on the MonoBehaviour it is given. Request waits
 * for the download and passes successful text to ExtractJson, which replaces the stored data and
 * notifies subscribers. On a download error nothing changes and the event is not raised.
 */
using System;
using System.Collections;

using UnityEngine;

public class GeoLocation{
    public delegate void GeolocationDelegate (GeoLocationData data);
    /// <summary>
    /// This event is static, so its handlers receive results from every GeoLocation instance.
    /// </summary>
    public static event GeolocationDelegate Event_Data_Recieved; 
    private const string endPoint = "http://freegeoip.net/json/";

    private MonoBehaviour mono;
    private GeoLocationData data = new GeoLocationData();

    public GeoLocationData GeoData
    {
        get
        {
            return data;
        }
    }

    public void RequestGeolocationData(MonoBehaviour mono)
    {
        mono.StartCoroutine (Request ());
    }

    private void ExtractJson (string jsonResponse)
    {
        var jsonNode = SimpleJSON.JSON.Parse (jsonResponse);

        data = new GeoLocationData ();
        data.ip = jsonNode ["ip"].Value;
        data.countryCode = jsonNode ["country_code"].Value;
        data.country = jsonNode ["country_name"].Value;
        data.regionCode = jsonNode ["region_code"].Value;
        data.region = jsonNode ["region_name"].Value;
        data.city = jsonNode ["city"].Value;
        data.zipCode = jsonNode ["zip_code"].Value;
        data.timeZone = jsonNode ["time_zone"].Value;
        // Invariant culture makes "51.5" parse with a dot separator whatever the device locale is.
        // A non-numeric value throws here, before the event fires.
        data.longitude = Convert.ToDouble (jsonNode ["longitude"].Value, System.Globalization.CultureInfo.InvariantCulture);
        data.latitude = Convert.ToDouble (jsonNode ["latitude"].Value, System.Globalization.CultureInfo.InvariantCulture);

        if (Event_Data_Recieved != null)
            Event_Data_Recieved (data);
    }

    private IEnumerator Request ()
    {
        WWW theServerRequest = new WWW (endPoint);

        yield return theServerRequest;

        if (theServerRequest.error != null)
        {
        }
        else
        {
            ExtractJson (theServerRequest.text);
        }
    }
}

public class GeoLocationData{
    public string ip;
    public string city;
    public string region;
    public string regionCode;
    public string country;
    public string countryCode;
    public string zipCode;
    public string timeZone;
    public double latitude;
    public double longitude;
}
