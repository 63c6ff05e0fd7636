// The host's part, as Unity's player and NGUI's input: loads the scene, runs the frames (60 a
// second of game time) and takes one typed command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		// "--platform" and a RuntimePlatform name, matched without regard to case ("--platform
		// android" gives Android); any other arguments are ignored.
		if (args.Length == 2 && args[0] == "--platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[1], true);
		start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") command(line);
		// Reached at end of input or on a line that trims to quit; Engine.Quit then sends
		// OnApplicationQuit to the live behaviours.
		Engine.Quit();
		return 0;
	}

	// Loads the scene and runs its first frame.
	public static void start() {
		Scene.load();
		Engine.RunFrame();
	}

	public static void command(string line) {
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		float[] numbers = new float[words.Length];
		// Words from the third on must be invariant-culture numbers; one that isn't turns the verb
		// into ?, so no form matches and the line is reported as unknown.
		for (int i = 2; i < words.Length; i++)
			if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) words[0] = "?";
		// The form is the verb and the word count: "drag Btn 10 20" gives "drag 4".
		string form = words[0] + " " + words.Length;
		if (form == "wait 2" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[1])) {
			// Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames, and
			// anything up to 1/120 s runs none.
			for (int frames = (int)Math.Round(numbers[1] * 60f); frames > 0; frames--) Engine.RunFrame();
			return;
		}
		if (form == "show 1") {
			show();
			return;
		}
		if (form == "key 2") {
			Input.SimulateKeyDown(words[1]);
			// RunFrame begins by moving the simulated key into what GetKeyDown reads, so this very
			// frame sees it.
			Engine.RunFrame();
			return;
		}
		if (form != "click 2" && form != "press 2" && form != "release 2" && form != "drag 4" && form != "slide 3") {
			Console.WriteLine("Unknown command: " + line.Trim());
			return;
		}
		GameObject go = GameObject.Find(words[1]);
		if (go == null) {
			Console.WriteLine("No active object named " + words[1]);
			return;
		}
		if (words[0] == "click") go.SendMessage("OnClick");
		if (words[0] == "press" || words[0] == "release") go.SendMessage("OnPress", words[0] == "press");
		if (words[0] == "drag") {
			// OnDrag gets a zero delta; the pointer position reaches the handler through
			// UICamera.lastTouchPosition.
			UICamera.lastTouchPosition = new Vector2(numbers[2], numbers[3]);
			go.SendMessage("OnDrag", Vector2.zero);
		}
		if (words[0] == "slide") {
			UISlider slider = go.GetComponent<UISlider>();
			if (slider != null) slider.value = numbers[2];
			else Console.WriteLine(words[1] + " is no slider");
		}
		// Each command on an object ends with one frame so that its effects run.
		Engine.RunFrame();
	}

	static void show() {
		Console.WriteLine("state: " + GameStateManager.Instance.currentGameState + ", mode: " + GameStateManager.Instance.gamePlayMode + ", time scale: " + Time.timeScale);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) Console.WriteLine(label.name + ": " + label.text);
		foreach (UISlider slider in UnityEngine.Object.FindObjectsOfType(typeof(UISlider))) Console.WriteLine(slider.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture));
		foreach (UIToggle toggle in UnityEngine.Object.FindObjectsOfType(typeof(UIToggle))) Console.WriteLine(toggle.name + ": " + (toggle.value ? "on" : "off"));
		List<string> buttons = new List<string>();
		// Collects the object name of each behaviour whose type has an OnClick or OnPress method,
		// once per name; UIToggle's OnClick puts the toggles here too.
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour))) {
			Type t = b.GetType();
			BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if ((t.GetMethod("OnClick", any) != null || t.GetMethod("OnPress", any) != null) && !buttons.Contains(b.name)) buttons.Add(b.name);
		}
		Console.WriteLine("buttons: " + string.Join(" ", buttons));
	}
}
