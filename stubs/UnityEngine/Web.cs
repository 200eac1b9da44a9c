// Stands in for the Unity engine: WWW and WWWForm over .NET's HttpClient; AssetBundle reads a plain zip of named text assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// fields sent url-encoded, as the engine sends a form without binary data
	public sealed class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
		}
		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly string u;
		volatile bool done;
		byte[] body = new byte[0];
		string err;
		Dictionary<string, string> respHeaders = new Dictionary<string, string>();
		AssetBundle bundle;
		Texture2D tex;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			u = url;
			if (url != null && url.StartsWith("file://"))
			{
				string path = Uri.UnescapeDataString(url.Substring(7));
				try { body = File.ReadAllBytes(path); }
				catch (Exception e) { err = "Couldn't open file " + path + ": " + e.Message; }
				done = true;
				return;
			}
			HttpRequestMessage req;
			try
			{
				req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				string contentType = "application/x-www-form-urlencoded";
				if (headers != null)
					foreach (DictionaryEntry h in headers)
					{
						string k = h.Key.ToString(), v = h.Value == null ? "" : h.Value.ToString();
						if (k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = v;
						else req.Headers.TryAddWithoutValidation(k, v);
					}
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
				}
			}
			catch (Exception e) { err = e.Message; done = true; return; }
			Task.Run(() => Send(req));
		}

		async Task Send(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage r = await client.SendAsync(req).ConfigureAwait(false))
				{
					Dictionary<string, string> hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					hs["STATUS"] = "HTTP/" + r.Version + " " + (int)r.StatusCode + " " + r.ReasonPhrase;
					foreach (var h in r.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in r.Content.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					respHeaders = hs;
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; }
			finally { req.Dispose(); done = true; }
		}

		public string url { get { return u; } }
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress jumps from 0 to 1 here, where Unity reports the download's progress as it goes.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public int size { get { return done ? body.Length : 0; } }
		public string error { get { return done ? err : null; } }
		public Dictionary<string, string> responseHeaders { get { return done ? respHeaders : new Dictionary<string, string>(); } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text
		{
			get
			{
				if (!done) return "";
				int skip = body.Length >= 3 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(body, skip, body.Length - skip);
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (!done || err != null) return null;
				if (bundle == null) bundle = AssetBundle.Read(body, u);
				return bundle;
			}
		}
		public Texture2D texture
		{
			get
			{
				// The texture is made once and kept, whereas in Unity each read of texture gives a
				// new Texture2D.
				if (tex == null) { tex = new Texture2D(2, 2); if (done) tex.LoadImage(body); }
				return tex;
			}
		}
		/// <summary>
		/// Dispose does nothing here, while in Unity it aborts a download that is still running.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s) { return System.Web.HttpUtility.UrlDecode(s, Encoding.UTF8); }
		/// <summary>
		/// The version is ignored and nothing is cached here, so each call downloads again.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}


	public class AssetBundle : Object
	{
		readonly Dictionary<string, TextAsset> assets = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);
		readonly List<string> order = new List<string>();

		internal static AssetBundle Read(byte[] data, string name)
		{
			AssetBundle b = new AssetBundle();
			b.name = Path.GetFileNameWithoutExtension(name ?? "");
			try
			{
				using (ZipArchive z = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in z.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						MemoryStream m = new MemoryStream();
						using (Stream s = e.Open()) s.CopyTo(m);
						string key = Path.GetFileNameWithoutExtension(e.Name);
						if (!b.assets.ContainsKey(key)) b.order.Add(key);
						b.assets[key] = new TextAsset(key, m.ToArray());
					}
			}
			catch (InvalidDataException e)
			{
				Debug.LogError("The AssetBundle '" + name + "' can't be loaded: " + e.Message);
				return null;
			}
			return b;
		}

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			// The bundle is read at once and the request is already done, where Unity loads it in
			// the background.
			return new AssetBundleCreateRequest { assetBundle = Read(binary, "memory"), done = true };
		}
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return Read(binary, "memory"); }
		public static AssetBundle CreateFromFile(string path)
		{
			if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			return Read(File.ReadAllBytes(path), path);
		}

		public Object mainAsset { get { return order.Count > 0 ? assets[order[0]] : null; } }
		public bool Contains(string name) { return assets.ContainsKey(name); }
		public Object Load(string name) { TextAsset t; return assets.TryGetValue(name, out t) ? t : null; }
		/// <summary>
		/// The argument is ignored and loaded assets are kept, where Unity's Unload(true) also
		/// destroys them.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}
}
