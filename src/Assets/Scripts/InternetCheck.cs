/*
 * Decides whether the internet is reachable by making a blocking HTTP request to a fixed address
 * with a ten-second timeout, then reports the outcome through two optional callbacks. Connect
 * signals true for a success status with a non-empty body, false for an empty body, and false when
 * a WebException is thrown. Because the request is synchronous, the chosen callback runs on the
 * calling thread before CheckForInternet returns.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;

public class InternetCheck
{
    private delegate void InternetResultDelegate(bool connected);

    /// <summary>
    /// In milliseconds, so a request gives up after ten seconds.
    /// </summary>
    private const int timeOut = 10000;
    private const string webAddress = "http://www.google.com";

    public static void CheckForInternet(Action withInternet,Action withOutInternet = null)
    {
        Connect(webAddress, (connected) =>
        {
            if (connected)
            {
                if (withInternet != null)
                {
                    withInternet();
                }
            }
            else
            {
                if (withOutInternet != null)
                {
                    withOutInternet();
                }
            }
            
        });
    }
    private static void Connect(string resource,InternetResultDelegate connected)
    {
        var request = (HttpWebRequest)WebRequest.Create(resource);
        request.Timeout = timeOut;

        try
        {
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                bool status = ((int)response.StatusCode >= 200 && (int)response.StatusCode < 299);
                if (status)
                {
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        var text = streamReader.ReadToEnd();
                        if (!String.IsNullOrEmpty(text))
                        {
                            connected(true);
                        }
                        else
                        {
                            connected(false);
                        }
                    }
                }
            }
        }
        catch (WebException)
        {
            // Timeouts, failed connections and error statuses arrive here, because
            // HttpWebRequest.GetResponse throws WebException for each of them.
            connected(false);
        }
    }
}
