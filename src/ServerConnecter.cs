/*
 * Talks to the game server over HTTP. Each call builds a GET URL from Constrant.SERVERAPI and a
 * parameter dictionary, then reads the body as plain or gzip UTF-8 text. The body is parsed as an
 * APIResult envelope, and its resultObj text is parsed again into the requested type.
 * asynchronousAPI is a coroutine that reports through SendMessage to the given objects. The
 * synchronousAPI overloads block, and on failure return a fresh T or false.
 */
using UnityEngine;
using System;
using System.Net;
using System.Threading;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using ICSharpCode.SharpZipLib.GZip;
public class ServerConnecter
{
	/// <summary>
	/// One reader settings object, shared by every call on this instance.
	/// </summary>
	private JsonReaderSettings setting = new JsonReaderSettings();

	public ServerConnecter()
	{
	}

	public IEnumerator asynchronousAPI<T>(Dictionary<string, string> parameters, GameObject successObj, string successMethod, GameObject faildObj, string faildMethod)
	{
		// Yields one frame before the request, so the caller's frame runs on before GetResponse
		// starts on a worker thread, waited on for up to 30 seconds without blocking the main thread.
		yield return 1;
		T result = Activator.CreateInstance<T>();
		HttpWebRequest wReq = WebRequest.Create(this.getUrl(parameters)) as HttpWebRequest;
		wReq.Timeout = 30000;
		string stringResult = null;
		Exception requestError = null;
		// The worker only stores its outcome in the captured locals. Parsing and the SendMessage
		// calls run on the main thread after the loop sees the thread end.
		Thread requestThread = new Thread(() =>
		{
			try
			{
				HttpWebResponse wRes = wReq.GetResponse() as HttpWebResponse;
				stringResult = this.getStringFromResponse(wRes);
				wRes.Close();
			}
			catch (Exception threadEx)
			{
				requestError = threadEx;
			}
		});
		requestThread.Start();
		while (requestThread.IsAlive)
		{
			yield return null;
		}
		try
		{
			if (requestError != null)
			{
				// Rethrown on the main thread, so a network failure reaches the catch below, which
				// logs it and calls the failure method.
				throw requestError;
			}
			if (stringResult != null)
			{
				Debug.Log("json result: " + stringResult);
				JsonReader jsonReader = new JsonReader(stringResult, setting);
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if (apiResult.isSuccess && apiResult.resultObj != null)
				{
					// resultObj is itself JSON text, so a second reader turns it into T.
					jsonReader = new JsonReader(apiResult.resultObj, setting);
					result = jsonReader.Deserialize<T>();
					successObj.SendMessage(successMethod, result);
				}
				else
				{
					// The failure method gets null when the envelope is unsuccessful or has no
					// result, and also below when the body is null.
					faildObj.SendMessage(faildMethod, null);
				}
			}
			else
			{
				faildObj.SendMessage(faildMethod, null);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.ToString());
			faildObj.SendMessage(faildMethod, null);
		}
		yield break;
	}

	public T synchronousAPI<T>(Dictionary<string, string> parameters)
	{
		// Returned unchanged when the request, parsing or envelope fails, so callers get a new
		// empty T rather than an exception.
		T result = Activator.CreateInstance<T>();
		HttpWebRequest wReq = WebRequest.Create(this.getUrl(parameters)) as HttpWebRequest;
		// Blocks the calling thread for up to 60 seconds.
		wReq.Timeout = 60000;
		try
		{
			HttpWebResponse wRes = wReq.GetResponse() as HttpWebResponse;
			string stringResult = this.getStringFromResponse(wRes);
			if (stringResult != null)
			{
				Debug.Log("json result: " + stringResult);
				JsonReader jsonReader = new JsonReader(stringResult, setting);
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if (apiResult.isSuccess && apiResult.resultObj != null)
				{
					jsonReader = new JsonReader(apiResult.resultObj, setting);
					result = jsonReader.Deserialize<T>();
				}
			}
			wRes.Close();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.ToString());
		}
		return result;
	}

	public bool synchronousAPI(Dictionary<string, string> parameters)
	{
		bool result = false;
		HttpWebRequest wReq = WebRequest.Create(this.getUrl(parameters)) as HttpWebRequest;
		wReq.Timeout = 30000;
		try
		{
			HttpWebResponse wRes = wReq.GetResponse() as HttpWebResponse;
			string stringResult = this.getStringFromResponse(wRes);
			if (stringResult != null)
			{
				Debug.Log("json result: " + stringResult);
				JsonReader jsonReader = new JsonReader(stringResult, setting);
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				// Only the envelope's success flag is used; any exception leaves false.
				result = apiResult.isSuccess;
			}
			wRes.Close();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.ToString());
		}
		return result;
	}

	private string getUrl(Dictionary<string, string> parameters)
	{
		// Keys and values are appended as given, without URL encoding, in dictionary order.
		// {"a":"1","b":"2"} gives SERVERAPI?a=1&b=2, and an empty dictionary gives the base
		// address alone.
		StringBuilder reqUrl = new StringBuilder(Constrant.SERVERAPI);
		int i = 0;
		using (Dictionary<string, string>.KeyCollection.Enumerator enumerator = parameters.Keys.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				string key = enumerator.Current;
				if (i == 0)
				{
					reqUrl.Append("?");
					reqUrl.Append(key);
					reqUrl.Append("=");
					reqUrl.Append(parameters[key]);
				}
				else
				{
					reqUrl.Append("&");
					reqUrl.Append(key);
					reqUrl.Append("=");
					reqUrl.Append(parameters[key]);
				}
				i++;
			}
		}
		Debug.Log("Request URL:" + reqUrl.ToString());
		return reqUrl.ToString();
	}

	private string getStringFromResponse(HttpWebResponse wResp)
	{
		Stream stream = wResp.GetResponseStream();
		StringBuilder strResult = new StringBuilder();
		string responseString = string.Empty;
		try
		{
			// Without Content-Encoding the stream is read as UTF-8. "gzip" in any letter case is
			// decompressed in 2048-byte blocks. Any other encoding leaves the empty string.
			if (wResp.Headers["Content-Encoding"] == null)
			{
				using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
				{
					responseString = reader.ReadToEnd();
				}
			}
			else if (wResp.Headers["Content-Encoding"].ToUpper().Equals("GZIP"))
			{
				GZipInputStream gzi = new GZipInputStream(stream);
				int length = 2048;
				byte[] block = new byte[length];
				while (length > 0)
				{
					// Read returns 0 at the end of the stream, which ends the loop.
					length = gzi.Read(block, 0, length);
					if (length > 0)
					{
						strResult.Append(Encoding.UTF8.GetString(block, 0, length));
					}
				}
				gzi.Close();
				responseString = strResult.ToString();
			}
		}
		catch (Exception ex)
		{
			// Logged here, then rethrown so the caller's own catch decides the outcome.
			Debug.LogError("Status:" + wResp.StatusCode);
			Debug.LogError(ex.ToString());
			throw ex;
		}
		return responseString;
	}
}
