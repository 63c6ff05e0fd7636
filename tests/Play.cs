using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene as the program does, in a folder of its own for saved data,
// screenshots and the log.
public abstract class Play : IDisposable {
	/// <summary>
	/// A fresh folder for each test, so no key or file saved by one test is read by the next.
	/// </summary>
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "cardrive-" + Guid.NewGuid().ToString("N"));
	private readonly StringWriter output = new StringWriter();
	/// <summary>
	/// The streams and the directory are captured before the constructor redirects them, so Dispose
	/// can put them back.
	/// </summary>
	private readonly TextWriter console = Console.Out;
	private readonly TextWriter errors = Console.Error;
	private readonly string directory = Environment.CurrentDirectory;

	protected Play() {
		Directory.CreateDirectory(folder);
		Environment.CurrentDirectory = folder;
		Application.persistentDataPath = Path.Combine(folder, "data");
		Console.SetOut(output);
		Console.SetError(output);
	}

	// A script that threw, as Unity logs it, fails the test.
	public void Dispose() {
		// These are restored before the folder is deleted, since Windows cannot remove a process's
		// current directory.
		Console.SetOut(console);
		Console.SetError(errors);
		Environment.CurrentDirectory = directory;
		Directory.Delete(folder, true);
		// This check runs last, so a failing assert still leaves the console restored and the
		// folder gone.
		Assert.DoesNotContain("Exception in ", log);
	}

	protected void start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		Application.platform = platform;
		Program.start();
	}

	protected static void run(params string[] commands) {
		foreach (string command in commands) Program.command(command);
	}

	// Waits a step at a time until done, for at most seconds.
	protected static bool waitFor(Func<bool> done, float seconds, float step = 1f) {
		// done is checked before each wait, so seconds 3 and step 1 give at most three waits. The
		// invariant culture keeps "0.5" from being sent as "0,5".
		for (float waited = 0f; waited < seconds && !done(); waited += step) run("wait " + step.ToString(System.Globalization.CultureInfo.InvariantCulture));
		return done();
	}

	protected string log { get { return output.ToString(); } }
	/// <summary>
	/// Counts non-overlapping matches: "ab" in "abxab" splits into three parts, giving 2.
	/// </summary>
	protected int count(string line) { return log.Split(line).Length - 1; }

	protected static GameObject find(string name) { return GameObject.Find(name); }
	protected static string text(string label) { return find(label).GetComponent<UILabel>().text; }
	protected static Managers managers { get { return Managers.Instance; } }
	protected static GameData data { get { return GameDataManager.Instance.gameData; } }
	protected static GameStateManager.GameStates state { get { return GameStateManager.Instance.currentGameState; } }
	protected static Transform car { get { return managers.playerManager.transform; } }

	// Off the lanes, where no traffic comes.
	protected static void toVerge() { car.position = new Vector3(car.position.x, 0f, -10f); }
}
