// Stand-in for the Unity engine (namespace UnityEngine): Time, Debug, Application, Screen,
// PlayerPrefs, Resources, TextAsset and Input. Not the engine: time moves by the host's fixed step,
// PlayerPrefs live in a file under persistentDataPath, Resources reads text files under
// dataPath/Resources and the assets the host registered, Input holds what the host fed it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float s_Time;
		static int s_FrameCount;

		public static float time { get { return s_Time; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance()
		{
			s_FrameCount++;
			// Time moves by the host's fixed step scaled by timeScale, unlike Unity, where it
			// follows the real time between frames; at the default step of 0.02 and timeScale 1,
			// frame 50 reads about 1 second.
			s_Time += Host.timeStep * timeScale;
		}

		internal static void Reset() { s_Time = 0f; s_FrameCount = 0; timeScale = 1f; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		static readonly object Gate = new object();

		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogException(Exception exception) { Write(exception, LogType.Exception); }

		/// <summary>Logs may come from worker threads, as the QR scanner's does.</summary>
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (Gate)
			{
				(type == LogType.Log ? Console.Out : Console.Error).WriteLine(text);
				Application.Logged(text, type);
			}
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		/// <summary>
		/// The stack trace is always an empty string here, unlike Unity, which passes one.
		/// </summary>
		internal static void Logged(string text, LogType type) { logMessageReceived?.Invoke(text, string.Empty, type); }

		/// <summary>Where Resources/ is read from: by default the folder the program runs from.</summary>
		public static string dataPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

		/// <summary>Where PlayerPrefs and the database live.</summary>
		public static string persistentDataPath
		{
			get { return s_PersistentDataPath; }
			// Unlike Unity, where persistentDataPath is read-only, the host can set it here;
			// setting it drops the cached preferences, so the next read loads the file under the
			// new folder.
			set { s_PersistentDataPath = value; PlayerPrefs.Reload(); }
		}
		static string s_PersistentDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersistentData");

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Always true in this stub, unlike Unity, which gives false in the editor outside play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		/// <summary>There is no browser: the address is printed and kept in Host.openedURL.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			Host.openedURL = url;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes that the host may set, unlike Unity, which reports the real screen size and
		/// lets no one set it.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	/// <summary>Integer preferences kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, int>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int tab = line.LastIndexOf('\t');
						if (tab > 0) s_Values[Uri.UnescapeDataString(line.Substring(0, tab))] = int.Parse(line.Substring(tab + 1));
					}
				return s_Values;
			}
		}

		internal static void Reload() { s_Values = null; }

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			// Each SetInt rewrites the whole file, unlike Unity, which keeps changes in memory
			// until Save or quit.
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path, Type type) { return Find(path, type, false).FirstOrDefault(); }

		public static Object[] LoadAll(string path, Type type) { return Find(path, type, true).ToArray(); }

		/// <summary>Assets the host registered under the path, then text files under dataPath/Resources.</summary>
		static IEnumerable<Object> Find(string path, Type type, bool all)
		{
			path = path.Trim('/');
			foreach (var asset in Host.assets)
			{
				if (!(asset.Key == path || (all && (path.Length == 0 || asset.Key.StartsWith(path + "/"))))) continue;
				if (type.IsInstanceOfType(asset.Value)) yield return asset.Value;
				else if (asset.Value is GameObject go && typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) != null) yield return go.GetComponent(type);
			}
			if (!type.IsAssignableFrom(typeof(TextAsset))) yield break;
			string root = Path.Combine(Application.dataPath, "Resources");
			IEnumerable<string> files;
			if (all) files = Directory.Exists(Path.Combine(root, path)) ? Directory.GetFiles(Path.Combine(root, path), "*", SearchOption.AllDirectories).OrderBy(f => f) : Enumerable.Empty<string>();
			else
			{
				string folder = Path.GetDirectoryName(Path.Combine(root, path));
				files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").OrderBy(f => f) : Enumerable.Empty<string>();
			}
			foreach (var file in files)
				yield return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27 }

	/// <summary>Keys and touches as the host fed them for the coming frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static readonly List<Touch> fingers = new List<Touch>();
		static Touch[] s_Touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

		internal static void Press(KeyCode key, bool down)
		{
			(down ? pressed : released).Add(key);
		}

		internal static void Finger(int id, TouchPhase phase, Vector2? position)
		{
			int index = fingers.FindIndex(t => t.fingerId == id);
			var touch = index < 0 ? new Touch { fingerId = id } : fingers[index];
			Vector2 at = position ?? touch.position;
			if (phase == TouchPhase.Moved && touch.phase == TouchPhase.Began) phase = TouchPhase.Began;
			touch.position = at;
			touch.phase = phase;
			if (index < 0) fingers.Add(touch); else fingers[index] = touch;
		}

		internal static void BeginFrame() { s_Touches = fingers.ToArray(); }

		/// <summary>Lifted fingers are gone; the others stay down and still until fed again.</summary>
		internal static void EndFrame()
		{
			pressed.Clear();
			released.Clear();
			fingers.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < fingers.Count; i++) fingers[i] = new Touch { fingerId = fingers[i].fingerId, position = fingers[i].position, phase = TouchPhase.Stationary };
			s_Touches = new Touch[0];
		}

		internal static void Reset()
		{
			EndFrame();
			fingers.Clear();
		}
	}
}
