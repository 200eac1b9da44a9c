// Stands in for the Unity engine: Application, PlayerPrefs (a JSON file), Resources (a folder and the host's prefabs) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15,
		WebGLPlayer = 17, MetroPlayerX86 = 18, WP8Player = 21, BlackBerryPlayer = 22, TizenPlayer = 23, PSP2 = 24, PS4 = 25, XboxOne = 27
	}

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		/// <summary>
		/// Always true here, whereas in the editor Unity gives false outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		public static string persistentDataPath { get { return Dir(EngineHost.DataPath); } }
		public static string dataPath { get { return Dir(Path.Combine(EngineHost.DataPath, "Data")); } }
		public static string streamingAssetsPath { get { return Dir(Path.Combine(EngineHost.DataPath, "StreamingAssets")); } }
		public static string temporaryCachePath { get { return Dir(Path.Combine(EngineHost.DataPath, "Cache")); } }
		static string Dir(string p) { Directory.CreateDirectory(p); return p.Replace('\\', '/'); }
		public static string version { get; set; } = "1.0";
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
		public static string loadedLevelName { get { return EngineHost.loadedLevelName; } }

		public static void LoadLevel(string name) { EngineHost.LoadLevel(name, false); }
		public static void LoadLevelAdditive(string name) { EngineHost.LoadLevel(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadLevel(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineHost.LoadLevel(name, true); }
		/// <summary>
		/// Only logs and the program keeps running, unlike a Unity player, which closes.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> prefs;
		static string file { get { return Path.Combine(EngineHost.DataPath, "PlayerPrefs.json"); } }

		internal static void Reload() { prefs = null; }
		static Dictionary<string, JsonElement> P
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, JsonElement>();
					if (File.Exists(file))
						prefs = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) ?? prefs;
				}
				return prefs;
			}
		}
		/// <summary>
		/// Each set writes the whole file at once, whereas Unity writes PlayerPrefs to disk on Save
		/// or on quit.
		/// </summary>
		static void Set(string key, object v) { P[key] = JsonSerializer.SerializeToElement(v); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(P));
		}
		public static bool HasKey(string key) { return P.ContainsKey(key); }
		public static void DeleteKey(string key) { if (P.Remove(key)) Save(); }
		public static void DeleteAll() { P.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			int i;
			return P.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out i) ? i : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement e;
			return P.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			return P.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
	}

	public class TextAsset : Object
	{
		internal byte[] data;
		public TextAsset() { data = new byte[0]; }
		internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		// names match without regard to case, as in the engine's asset database
		static string Find(string path)
		{
			string dir = EngineHost.ResourcesPath;
			string[] parts = path.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(dir)) return null;
				string next = null;
				foreach (string d in Directory.GetDirectories(dir))
					if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
				if (next == null) return null;
				dir = next;
			}
			if (!Directory.Exists(dir)) return null;
			string last = parts[parts.Length - 1], hit = null;
			foreach (string f in Directory.GetFiles(dir))
			{
				string n = Path.GetFileName(f);
				if (string.Equals(n, last, StringComparison.OrdinalIgnoreCase)) return f;
				// A path that keeps its file extension still matches here, while Unity's Load
				// finds nothing for it.
				if (hit == null && !n.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(n), last, StringComparison.OrdinalIgnoreCase)) hit = f;
			}
			return hit;
		}
		static Object Make(string file, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object o;
			// Every file that is not an image becomes a TextAsset, whatever kind of asset Unity
			// would import it as.
			if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") { Texture2D t = new Texture2D(2, 2); t.LoadImage(File.ReadAllBytes(file)); o = t; }
			else o = new TextAsset(name, File.ReadAllBytes(file));
			o.name = name;
			return type.IsInstanceOfType(o) ? o : null;
		}
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab = EngineHost.Prefab(path);
			if (prefab != null) return systemTypeInstance.IsInstanceOfType(prefab) ? prefab : null;
			string f = Find(path);
			return f == null ? null : Make(f, systemTypeInstance);
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> l = new List<Object>();
			string dir = Path.Combine(EngineHost.ResourcesPath, path);
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
				{
					// Host prefabs are skipped here, though Load finds them and Unity's LoadAll
					// returns them too.
					Object o = Make(f, systemTypeInstance);
					if (o != null) l.Add(o);
				}
			return l.ToArray();
		}
		/// <summary>
		/// Frees nothing and is finished at once, unlike Unity, which unloads assets no longer
		/// referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}
}
