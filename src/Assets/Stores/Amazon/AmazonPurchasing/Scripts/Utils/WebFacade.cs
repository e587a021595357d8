/*
 * Fetches a URL and hands the response text to OnResponseReceived subscribers. Because the class
 * is not a MonoBehaviour, Request runs the WWW coroutine on the caller's component; the event
 * fires once the download finishes, and only if someone subscribed.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using UnityEngine;

namespace Normeno.SDK.Argo.Web
{
	public class WebFacade
	{
		private HttpWebRequest webRequest;
		private WWW _webRequest;

		public delegate void ResponseReceived(string response);

		public event ResponseReceived OnResponseReceived;

		public void Request(MonoBehaviour monobehavior, string url)
		{
			monobehavior.StartCoroutine(UnityWebRequest(url));
		}

		private System.Collections.IEnumerator UnityWebRequest(string url)
		{
			_webRequest = new WWW(url);
			yield return _webRequest;
			if (OnResponseReceived != null)
				OnResponseReceived(_webRequest.text);
		}

		private void FinishWebRequest(IAsyncResult result)
		{
			WebResponse response = webRequest.EndGetResponse(result);

			if (OnResponseReceived != null)
				OnResponseReceived(parseResponseStream(response.GetResponseStream(), (int)response.ContentLength));
		}

		protected string parseResponseStream(Stream responseStream, int length)
		{
			// The buffer is sized from the given length and filled with one Read call.
			var charData = new char[length];
			var reader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
			reader.Read(charData, 0, length);

			return new string (charData);
		}
	}
}
