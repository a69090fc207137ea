// Stand-in for Unity's WWW and WWWForm: a real HTTP request (GET, or POST with a form or raw bytes) made with
// HttpClient in the background, 5 s timeout; on failure `error` is set. A coroutine waits on it (keepWaiting).
// Requests to any host but this machine (the maker's web hosts that the code names, payments.example,
// stats.example, and others such as avatar addresses) go to WebBase instead, keeping path and query: the setting
// BILLIARDS_WEB_ADDRESS that WebAddress also reads, default http://127.0.0.1:8080/ (this machine).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		public static string WebBase = Environment.GetEnvironmentVariable("BILLIARDS_WEB_ADDRESS") ?? "http://127.0.0.1:8080/";
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		volatile bool done;
		Texture2D tex;

		public WWW(string url) : this(url, (HttpContent)null) { }

		public WWW(string url, WWWForm form) : this(url, new ByteArrayContent(form.data)) { }

		public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData)) { }

		WWW(string url, HttpContent content)
		{
			if (content != null)
			{
				content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			string address = Address(url); // where the web base points as the request is made
			Task.Run(() => Send(address, content));
		}

		static string Address(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsLoopback)
			{
				return url;
			}
			return WebBase.TrimEnd('/') + uri.PathAndQuery;
		}

		async Task Send(string address, HttpContent content)
		{
			try
			{
				using (var response = content == null ? await client.GetAsync(address) : await client.PostAsync(address, content))
				{
					bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
					{
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e is TaskCanceledException ? "Request timeout" : e.Message;
				bytes = new byte[0];
			}
			done = true;
		}

		public bool isDone { get { return done; } }

		public override bool keepWaiting { get { return !done; } }

		public string text { get { return done ? Encoding.UTF8.GetString(bytes) : ""; } }

		// No decoding: a texture of the image's size read from a PNG or JPEG header, else Unity's 8x8 error image.
		public Texture2D texture
		{
			get
			{
				// The texture is made once and then reused; Unity's WWW makes a new one on each
				// read.
				if (tex == null && done)
				{
					int w = 8, h = 8;
					byte[] b = bytes;
					if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P')
					{
						w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
						h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
					}
					bool jpeg = b.Length > 2 && b[0] == 0xFF && b[1] == 0xD8;
					for (int i = 2; jpeg && i + 9 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
					{
						if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3)
						{
							h = b[i + 5] << 8 | b[i + 6];
							w = b[i + 7] << 8 | b[i + 8];
							break;
						}
					}
					tex = new Texture2D(w, h);
				}
				return tex;
			}
		}

		// The stand-in reads no asset bundle format: as Unity does for data that is no bundle, it gives none.
		public AssetBundle assetBundle { get { return null; } }

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	// Unity's asset bundle; none is ever made, as the stand-in reads no bundle (WWW.assetBundle).
	public sealed class AssetBundle : Object
	{
		public bool Contains(string name) { return false; }
		public T LoadAsset<T>(string name) where T : Object { return null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value));
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
		}
	}
}
