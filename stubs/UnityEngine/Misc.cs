// Plain stand-in for the Unity engine (part Misc): Time, Input, Debug, Application, PlayerPrefs, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	/// <summary>Each frame is 0.02 s; one FixedUpdate a frame.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => fixedDeltaTime;
		public static float fixedDeltaTime => 0.02f;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The pointer the host loop drives: mouse button 0 and touch 0 at once.</summary>
	public static class Input
	{
		internal static bool held;
		internal static int downFrame = -1, upFrame = -1, moveFrame = -1;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && downFrame == Engine.frame;
		public static bool GetMouseButtonUp(int button) => button == 0 && upFrame == Engine.frame;
		public static int touchCount => held || upFrame == Engine.frame ? 1 : 0;

		public static Touch GetTouch(int index)
		{
			var phase = downFrame == Engine.frame ? TouchPhase.Began : upFrame == Engine.frame ? TouchPhase.Ended : moveFrame == Engine.frame ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = mousePosition, phase = phase };
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogError(object message) => Console.Out.WriteLine(message);

		// The line the editor would draw, printed as `ray START DIR`.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) => Console.Out.WriteLine("ray " + start + " " + dir);
	}

	public static class Application
	{
		public static string bundleIdentifier = "com.example.pet";
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static void OpenURL(string url) => Console.Out.WriteLine("url " + url);
	}

	/// <summary>Values in the file PlayerPrefs.txt in the current folder, one key=type:value a line; read at first use, written at every change.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					foreach (var line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
					{
						var m = Regex.Match(line, @"^((?:[^\\=]|\\.)*)=(int|float|string):(.*)$");
						string text = Unescape(m.Groups[3].Value);
						if (m.Success)
						{
							values[Unescape(m.Groups[1].Value)] = m.Groups[2].Value == "int" ? int.Parse(text)
								: m.Groups[2].Value == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
						}
					}
				}
				return values;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\=");
		static string Unescape(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);

		static T Get<T>(string key, T defaultValue) => Values.ContainsKey(key) && Values[key] is T ? (T)Values[key] : defaultValue;

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, Values.Select(p => Escape(p.Key) + "=" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + ":"
				+ Escape(p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString())));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		/// <summary>Stand-in only: the asset Load returns for this path.</summary>
		public static void Register(string path, Object obj) => registered[path] = obj;

		/// <summary>A registered asset, else a text file Resources/PATH.txt beside the program as a TextAsset; null when missing.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (registered.ContainsKey(path))
			{
				return registered[path] as T;
			}
			return typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T : null;
		}
	}
}
