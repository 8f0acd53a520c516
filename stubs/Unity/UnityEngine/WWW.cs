// Stand-in for UnityEngine.WWW and WWWForm (headless): real HTTP; the answer is in before the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
		static readonly List<WWW> pending = new List<WWW>();
		static readonly TimeSpan answerTime = TimeSpan.FromSeconds(10);

		readonly Task<(byte[] body, string error)> task;
		bool done;
		byte[] body = new byte[0];
		string err;
		readonly bool wantsBundle;

		public string url { get; }

		public WWW(string url) : this(url, (byte[])null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (Application.offline)
			{
				Complete(new byte[0], "Could not resolve host: no network");
				return;
			}
			task = Send(url, postData, headers);
			lock (pending) pending.Add(this);
		}

		WWW(string url, bool bundle) : this(url) { wantsBundle = bundle; }

		/// <summary>
		/// The version is ignored and nothing is cached in this stub, so every call downloads
		/// again, unlike Unity, which keeps a bundle per URL and version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url, true);

		static async Task<(byte[], string)> Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://")) return (await File.ReadAllBytesAsync(new Uri(url).LocalPath), null);
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				string contentType = "application/x-www-form-urlencoded";
				if (headers != null)
					foreach (var h in headers)
					{
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
						else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
				}
				using HttpResponseMessage response = await client.SendAsync(request);
				byte[] bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) return (bytes, (int)response.StatusCode + " " + response.ReasonPhrase);
				return (bytes, null);
			}
			catch (Exception e)
			{
				return (new byte[0], e.InnerException?.Message ?? e.Message);
			}
		}

		void Complete(byte[] bytes, string error)
		{
			body = bytes ?? new byte[0];
			err = error;
			done = true;
		}

		void Poll()
		{
			if (!done && task != null && task.IsCompleted) Complete(task.Result.body, task.Result.error);
		}

		/// <summary>Waits for every request still out (at most 10 real seconds each): an answer comes before the next frame.</summary>
		internal static void CompletePending()
		{
			WWW[] waiting;
			lock (pending) { waiting = pending.ToArray(); pending.Clear(); }
			foreach (WWW w in waiting)
			{
				if (!w.task.Wait(answerTime)) w.Complete(new byte[0], "Request timeout");
				else w.Poll();
			}
		}

		public bool isDone { get { Poll(); return done; } }
		public string error { get { Poll(); return done ? err : null; } }
		public byte[] bytes { get { Poll(); return done ? body : new byte[0]; } }
		public string text { get { Poll(); return done ? Encoding.UTF8.GetString(body) : ""; } }
		/// <summary>
		/// Progress only jumps from 0 to 1 here, while Unity reports the fraction downloaded so
		/// far.
		/// </summary>
		public float progress => isDone ? 1f : 0f;

		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || err != null || !wantsBundle) return null;
				return new AssetBundle { name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath), data = body };
			}
		}

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
		public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);

		/// <summary>
		/// Dispose does nothing in this stub, unlike Unity's WWW, which stops an unfinished
		/// download and frees its data.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0) fields.Append('&');
			fields.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value ?? ""));
		}

		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

		public byte[] data => Encoding.UTF8.GetBytes(fields.ToString());

		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	}
}
