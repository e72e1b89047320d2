// Unity engine stand-in: WWW, an HTTP GET (HttpClient) or file:// read started at construction and run in the background.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly string m_Url;
		/// <summary>
		/// Nothing cancels this task, so a WWW that is disposed while still downloading runs its
		/// fetch to the end in this stub, unlike Unity, where disposing a WWW aborts a download
		/// still in progress.
		/// </summary>
		readonly Task task;
		byte[] m_Bytes;
		string m_Error;
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		volatile float m_Progress;
		Texture2D m_Texture;

		public WWW(string url)
		{
			m_Url = url;
			task = Task.Run(Fetch);
		}

		async Task Fetch()
		{
			try
			{
				if (m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					m_Bytes = await File.ReadAllBytesAsync(new Uri(m_Url).LocalPath);
					m_Progress = 1f;
					return;
				}
				using (HttpResponseMessage response = await client.GetAsync(m_Url, HttpCompletionOption.ResponseHeadersRead))
				{
					Dictionary<string, string> headers = new Dictionary<string, string>();
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					m_Headers = headers;
					long? total = response.Content.Headers.ContentLength;
					MemoryStream body = new MemoryStream();
					using (Stream s = await response.Content.ReadAsStreamAsync())
					{
						byte[] buffer = new byte[81920];
						int n;
						while ((n = await s.ReadAsync(buffer, 0, buffer.Length)) > 0)
						{
							body.Write(buffer, 0, n);
							if (total > 0)
								m_Progress = Math.Min(0.99f, (float)body.Length / total.Value);
						}
					}
					byte[] bytes = body.ToArray();
					string encoding;
					if (headers.TryGetValue("CONTENT-ENCODING", out encoding) && encoding.Equals("gzip", StringComparison.OrdinalIgnoreCase))
						using (MemoryStream plain = new MemoryStream())
						{
							using (GZipStream gz = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
								gz.CopyTo(plain);
							bytes = plain.ToArray();
						}
					m_Bytes = bytes;
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				m_Progress = 1f;
			}
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : m_Progress; } }

		// As in Unity, results are there once isDone: before, no error, empty text and bytes, no headers.
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? m_Headers : new Dictionary<string, string>(); } }

		// No pixels are decoded: a blank texture of the picture's size stands for it.
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null && isDone && m_Bytes != null)
					m_Texture = Texture2D.FromImage(m_Bytes);
				return m_Texture;
			}
		}

		// Nothing is held open once the request has ended.
		public void Dispose() { }
	}
}
