// Stand-in for Unity's Application, PlayerPrefs, Debug, Input, GUI, Time, Screen and iPhoneSettings
// (Unity can't be had here). Input and GUI clicks come from the caller, one frame later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "CarDriveGame");
		public static int targetFrameRate = -1;

		// No browser here: the address goes to the log.
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		// Nothing is rendered: a blank 1x1 PNG stands in for the picture.
		public static void CaptureScreenshot(string filename) {
			string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC"));
		}
	}

	// Kept in a file under persistentDataPath.
	public static class PlayerPrefs {
		private static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, int> read() {
			return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> all = read();
			all[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(all));
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Input {
		private static HashSet<string> pressed = new HashSet<string>();
		private static HashSet<string> down = new HashSet<string>();

		public static bool GetKeyDown(string name) { return down.Contains(name); }

		// The caller presses a key: GetKeyDown gives true for it in the next frame.
		public static void SimulateKeyDown(string name) { pressed.Add(name); }

		internal static void beginFrame() {
			down = pressed;
			pressed = new HashSet<string>();
		}
	}

	public static class GUI {
		private static HashSet<string> clicked = new HashSet<string>();
		private static HashSet<string> clicks = new HashSet<string>();

		public static bool Button(Rect position, string text) { return clicks.Contains(text); }

		// The caller clicks the button with that text: Button gives true for it in the next frame.
		public static void SimulateClick(string text) { clicked.Add(text); }

		internal static void beginFrame() {
			clicks = clicked;
			clicked = new HashSet<string>();
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public const float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public const int width = 1280;
		public const int height = 720;
	}

	public enum iPhoneGeneration { Unknown, iPad1Gen, iPad2Gen, iPad3Gen, iPad4Gen, iPad5Gen, iPadAir1, iPadMini1Gen, iPadMini2Gen, iPadUnknown }

	public static class iPhoneSettings {
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}

	// Orthographic, one unit a pixel, the camera at the screen's centre.
	public class Camera : Behaviour {
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = position - transform.position;
			return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z);
		}
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		public Color color = Color.white;

		public void SetColor(string propertyName, Color color) {
			if (propertyName == "_Color") this.color = color;
		}
	}
}
