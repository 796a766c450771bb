// Stand-in for the Unity engine, not Unity's code: Time, Random, Input, Screen, Application,
// PlayerPrefs (a plain file in the working directory) and GUIUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's time, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		/// <summary>From min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>From min to max, both included.</summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public enum KeyCode { None = 0, Space = 32, A = 97, D = 100 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool anyKey { get { return keys.Count > 0; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 in this stub, unlike Unity, which reports the width of the current screen
		/// or window.
		/// </summary>
		public static int width { get { return 1080; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Both flags are fixed false here, whereas Unity reports the platform and editor the
		/// player actually runs in.
		/// </summary>
		public static bool isMobilePlatform { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
	}

	/// <summary>Kept in memory; Save() writes PlayerPrefs.txt, read back on first use.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		static string Get(string key) { string value; return Prefs.TryGetValue(key, out value) ? value : null; }

		public static int GetInt(string key, int defaultValue = 0) { var v = Get(key); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0) { var v = Get(key); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void DeleteAll() { prefs = new Dictionary<string, string>(); }
		public static void Save() { File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value)); }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// A plain property in this stub; Unity reads and writes the system clipboard.
		/// </summary>
		public static string systemCopyBuffer { get; set; }
	}
}
