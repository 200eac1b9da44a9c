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
	public sealed class WWWForm
	{
		readonly List<string> names = new List<string>();
		readonly List<byte[]> values = new List<byte[]>();
		readonly List<string> files = new List<string>();
		readonly List<string> types = new List<string>();
		readonly string boundary = "----UnityFormBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
		bool multipart;

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e)
		{
			names.Add(fieldName); values.Add(e.GetBytes(value ?? "")); files.Add(null); types.Add("text/plain; charset=\"utf-8\"");
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			multipart = true;
			names.Add(fieldName); values.Add(contents ?? new byte[0]); files.Add(fileName ?? fieldName + ".dat"); types.Add(mimeType ?? "application/octet-stream");
		}
		public Hashtable headers
		{
			get
			{
				Hashtable h = new Hashtable();
				h["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}
		public byte[] data
		{
			get
			{
				MemoryStream m = new MemoryStream();
				if (!multipart)
				{
					for (int i = 0; i < names.Count; i++)
					{
						if (i > 0) m.WriteByte((byte)'&');
						W(m, WWW.EscapeURL(names[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(values[i])));
					}
					return m.ToArray();
				}
				for (int i = 0; i < names.Count; i++)
				{
					W(m, "--" + boundary + "\r\nContent-Type: " + types[i] + "\r\nContent-disposition: form-data; name=\"" + names[i] + "\"");
					if (files[i] != null) W(m, "; filename=\"" + files[i] + "\"");
					W(m, "\r\n\r\n");
					m.Write(values[i], 0, values[i].Length);
					W(m, "\r\n");
				}
				W(m, "--" + boundary + "--\r\n");
				return m.ToArray();
			}
		}
		static void W(MemoryStream m, string s) { byte[] b = Encoding.UTF8.GetBytes(s); m.Write(b, 0, b.Length); }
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

		public WWW(string url) : this(url, null, (IDictionary)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (IDictionary)null) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, (IDictionary)headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IDictionary)headers) { }
		WWW(string url, byte[] postData, IDictionary headers)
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
		public float progress { get { return done ? 1f : 0f; } }
		public float uploadProgress { get { return done ? 1f : 0f; } }
		public int bytesDownloaded { get { return done ? body.Length : 0; } }
		public int size { get { return done ? body.Length : 0; } }
		public string error { get { return done ? err : null; } }
		public ThreadPriority threadPriority { get; set; }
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
				if (tex == null) { tex = new Texture2D(2, 2); if (done) tex.LoadImage(body); }
				return tex;
			}
		}
		public Texture2D textureNonReadable { get { return texture; } }
		public void LoadImageIntoTexture(Texture2D t) { if (done) t.LoadImage(body); }
		public AudioClip audioClip { get { return GetAudioClip(false); } }
		public AudioClip GetAudioClip(bool threeD) { AudioClip c = new AudioClip(); c.name = Path.GetFileNameWithoutExtension(u); return c; }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD); }
		public void Dispose() { }

		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
		public static string UnEscapeURL(string s) { return System.Web.HttpUtility.UrlDecode(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlDecode(s, e); }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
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
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type)
		{
			TextAsset t;
			return assets.TryGetValue(name, out t) && type.IsInstanceOfType(t) ? t : null;
		}
		public T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), done = true }; }
		public Object[] LoadAll() { return LoadAll(typeof(Object)); }
		public Object[] LoadAll(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (string k in order) if (type.IsInstanceOfType(assets[k])) l.Add(assets[k]);
			return l.ToArray();
		}
		public string[] GetAllAssetNames() { return order.ToArray(); }
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}
}
