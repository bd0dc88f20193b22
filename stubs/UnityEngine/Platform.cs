// Stand-in for the Unity engine (UnityEngine): application, device, logging, preferences, downloads and resources. Not the real engine; draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The start program may set these.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string dataPath = AppContext.BaseDirectory;
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Always false here; Unity returns true while the game runs inside its Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Only logs the address through Debug.Log, which the tests read back from the console;
		/// Unity hands the URL to the system, which opens it in a browser or matching app.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Only sets EngineHost.quitRequested; Unity shuts the player down, and ignores the call in
		/// the Editor.
		/// </summary>
		public static void Quit() { EngineHost.quitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain writable fields with a fixed size; in Unity these are read-only properties that
		/// give the real window size.
		/// </summary>
		public static int width = 960, height = 640;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
		}
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken = true;
		public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
	}

	public static class Debug
	{
		static readonly object gate = new object();
		static void Write(TextWriter w, string prefix, object m)
		{
			lock (gate) w.WriteLine(prefix + (m == null ? "Null" : m.ToString()));
		}
		public static void Log(object message) { Write(Console.Out, "", message); }
		/// <summary>
		/// The context argument is dropped; Unity uses it to highlight the object in the Editor
		/// console.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(Console.Error, "[warning] ", message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(Console.Error, "[error] ", message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write(Console.Error, "[exception] ", exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		/// <summary>
		/// The DrawLine overloads draw nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	/// <summary>Kept as "key TAB type value" lines in PlayerPrefs.txt under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, string> map;
		static string file;

		static Dictionary<string, string> Map()
		{
			string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
			if (map != null && f == file) return map;
			file = f;
			map = new Dictionary<string, string>();
			if (File.Exists(f))
				foreach (string line in File.ReadAllLines(f))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) map[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
				}
			return map;
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}
		static string Get(string key, char type)
		{
			lock (gate) { string v; return Map().TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null; }
		}
		/// <summary>
		/// Every Set, and every DeleteKey that removes a key, rewrites the whole file at once;
		/// Unity keeps changes in memory until Save or application quit.
		/// </summary>
		static void Set(string key, string value) { lock (gate) { Map()[key] = value; Write(); } }
		static void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in map) b.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(file, b.ToString());
		}
		internal static void Clear() { lock (gate) map = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static bool HasKey(string key) { lock (gate) return Map().ContainsKey(key); }
		public static void DeleteKey(string key) { lock (gate) if (Map().Remove(key)) Write(); }
		public static void DeleteAll() { lock (gate) { Map().Clear(); Write(); } }
		public static void Save() { lock (gate) { Map(); Write(); } }
	}

	/// <summary>Fetches http(s):// with HttpClient and file:// (or a plain path) from disk, in the background.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		readonly string address;
		volatile bool done;
		byte[] data = new byte[0];
		string err;

		public WWW(string url)
		{
			address = url;
			Task.Run(Fetch);
		}
		async Task Fetch()
		{
			try
			{
				if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					using (HttpResponseMessage r = await http.GetAsync(address))
					{
						data = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				else
					data = File.ReadAllBytes(address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(address).LocalPath : address);
			}
			catch (Exception ex) { err = ex.Message; }
			done = true;
		}
		public string url { get { return address; } }
		public bool isDone { get { return done; } }
		/// <summary>
		/// Jumps from 0 to 1; Unity's WWW reports fractional progress while a download runs.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public void Dispose() { }
	}

	/// <summary>No prefabs or art exist: Load gives a blank object of the asked type named after the path.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// A path with no asset still gives an object: for Object and GameObject this is a blank
		/// placeholder. Unity returns null when nothing exists at the path.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type t = systemTypeInstance ?? typeof(Object);
			bool asObject = t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
			if (!asObject && (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract)) return null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			string key = (asObject ? "" : t.FullName) + ":" + path;
			Object o;
			lock (cache)
				if (!cache.TryGetValue(key, out o) || !o)
				{
					if (asObject) o = new GameObject(name, false) { placeholder = true };
					else { o = (Object)Activator.CreateInstance(t, true); o.name = name; }
					cache[key] = o;
					if (asObject && EngineHost.prefabMade != null) EngineHost.prefabMade(path, (GameObject)o);
				}
			return asObject && t != typeof(Object) && t != typeof(GameObject) ? ((GameObject)o).GetComponent(t) : o;
		}
		/// <summary>
		/// Does nothing; Unity frees assets that nothing references any more and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
		internal static void Clear() { lock (cache) cache.Clear(); }
	}

	/// <summary>Stands for an Android device that is not there: calls do nothing and return defaults.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
		public void Set<FieldType>(string fieldName, FieldType val) { }
		public void SetStatic<FieldType>(string fieldName, FieldType val) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15,
		MetroPlayerX86 = 18, MetroPlayerX64 = 19, MetroPlayerARM = 20, WP8Player = 21, BB10Player = 22, TizenPlayer = 23,
		PSP2 = 24, PS4 = 25, PSMPlayer = 26, XboxOne = 27
	}
	public enum iPhoneGeneration
	{
		Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen,
		iPad2Gen, iPhone4S, iPad3Gen, iPhone5, iPodTouch5Gen, iPadMini1Gen, iPad4Gen, iPhone5C, iPhone5S, iPhoneUnknown = 10001,
		iPadUnknown = 10002, iPodTouchUnknown = 10003
	}
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End = 279,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}
}
