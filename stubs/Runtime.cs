// Unity engine stand-in (not Unity): time, the application and its levels, PlayerPrefs kept in a plain
// file, input that the host sets, screen, quality, camera and audio; see ENGINE.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		internal static int frameCount { get; private set; }

		internal static void Advance(float real)
		{
			frameCount++;
			deltaTime = real * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { time = deltaTime = 0; frameCount = 0; timeScale = 1; }
	}

	public enum RuntimePlatform { OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, LinuxPlayer }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get; internal set; }
		/// <summary>Set by Quit; the host ends the program when it sees it.</summary>
		public static bool quitRequested { get; internal set; }
		/// <summary>
		/// This stub always reports LinuxPlayer, whatever it runs on; Unity reports the platform
		/// the player is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string absoluteURL { get { return string.Empty; } }
		public static string unityVersion { get { return "engine stand-in 1.0"; } }

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static bool CanStreamedLevelBeLoaded(string name) { return name != null && Engine.levels.ContainsKey(name); }
		public static float GetStreamProgressForLevel(string name) { return CanStreamedLevelBeLoaded(name) ? 1 : 0; }
		public static void Quit()
		{
			PlayerPrefs.Save();
			quitRequested = true;
		}
	}

	/// <summary>Kept between runs in a plain file: the path in PLAYERPREFS_FILE, else PlayerPrefs.txt here.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save(); }

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split('\t');
						if (parts.Length != 3) continue;
						string key = Unescape(parts[1]), text = Unescape(parts[2]);
						if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
						else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
						else values[key] = text;
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			if (values == null) return;
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Escape(pair.Key) + "\t" + Escape(text));
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public enum KeyCode { R }

	public static class Input
	{
		static readonly HashSet<string> keysDown = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; set; }

		/// <summary>
		/// A name that was never pressed gives false here, as does a name that is no key at all;
		/// Unity throws an ArgumentException for an unknown key name.
		/// </summary>
		public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		/// <summary>An axis's button is held while the host holds the axis away from zero.</summary>
		public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0; }
		/// <summary>The host has no pointer buttons.</summary>
		public static bool GetMouseButton(int button) { return false; }
		public static void ResetInputAxes() { axes.Clear(); }

		/// <summary>Host side: the key is down for the next frame only.</summary>
		public static void PressKey(string name) { keysDown.Add(name.ToLowerInvariant()); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame() { keysDown.Clear(); }
		internal static void Reset() { keysDown.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool fullScreen { get; set; }
		public static bool lockCursor { get; set; }
		public static Resolution[] resolutions
		{
			get
			{
				// This stub always lists these four fixed sizes; Unity lists the sizes the monitor
				// supports.
				return new[] { new Resolution { width = 800, height = 600 }, new Resolution { width = 1024, height = 768 },
					new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
			}
		}
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The new size and mode take effect at once in this stub, so a read in the same frame
			// sees them; Unity applies a resolution switch only when the current frame ends.
			Screen.width = width; Screen.height = height; fullScreen = fullscreen;
		}
		internal static void Reset() { SetResolution(1024, 768, false); lockCursor = false; }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
		public static void IncreaseLevel() { if (currentLevel < QualityLevel.Fantastic) currentLevel++; }
		public static void DecreaseLevel() { if (currentLevel > QualityLevel.Fastest) currentLevel--; }
	}

	/// <summary>Fixed descriptions: the stand-in has no graphics device.</summary>
	public static class SystemInfo
	{
		public static string graphicsDeviceName { get { return "No graphics device (engine stand-in)"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled Camera on an object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera))) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		/// <summary>What PlayOneShot was given, in order: there is no sound.</summary>
		[NonSerialized] public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}
}
