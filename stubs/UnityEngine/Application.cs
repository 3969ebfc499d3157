// Stand-in for the Unity engine's application services: Application, Screen, Time, Input, Debug,
// Resources, PlayerPrefs and the Android bridge types (which only need to exist off Android).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

	public enum SystemLanguage { Chinese, English, Japanese, Korean, Unknown }

	public enum KeyCode { None, Escape }

	public static class Application
	{
		public static int targetFrameRate;
		// Host side: where Resources and the game's files are read and written.
		public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');

		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only these four languages are told apart in this stub; any other culture gives
				// Unknown, while Unity returns that language, such as French.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "zh": return SystemLanguage.Chinese;
					case "en": return SystemLanguage.English;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		public static int loadedLevel { get { return Host.loadedLevel; } }

		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name)
		{
			// A name that was never registered gives index -1, which leaves no load pending, so
			// nothing happens; Unity logs an error instead.
			Host.RequestLoad(Host.LevelIndex(name));
		}

		public static void LoadLevel(int index) { Host.RequestLoad(index); }

		public static void Quit()
		{
			Host.quit = true;
			Host.Report("quit");
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s in this stub, unlike Unity, where it is the measured time of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)(Host.frame / 60.0); } }
	}

	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition;
		internal static bool held, wasHeld;
		internal static KeyCode key;

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode k) { return k == key; }

		internal static void EndFrame()
		{
			wasHeld = held;
			key = KeyCode.None;
		}

		internal static void Release()
		{
			held = wasHeld = false;
			key = KeyCode.None;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Report(message.ToString()); }
		public static void LogWarning(object message) { Host.Report("warning: " + message); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Text assets are files under dataPath/Resources, named without their extension.
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt", ".bytes" })
			{
				string file = Path.Combine(Application.dataPath, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs
	{
		// Host side: the file that keeps the values between runs.
		public static string file = Path.Combine(Application.dataPath, "PlayerPrefs.txt");
		static Dictionary<string, int> values;
		static string loadedFrom;

		static Dictionary<string, int> Values()
		{
			if (values != null && loadedFrom == file) return values;
			values = new Dictionary<string, int>();
			loadedFrom = file;
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Values().TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
			// Every SetInt rewrites the file at once, whereas Unity writes prefs to disk only on
			// quit or on PlayerPrefs.Save.
			File.WriteAllLines(file, lines);
		}
	}

	// Only on Android do these reach Java; off it they are never entered.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException("no Android runtime"); }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
