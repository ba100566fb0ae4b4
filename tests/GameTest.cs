using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh launch: a new save folder, the statics a new process would have, and the
/// game started at its splash screen through the example program's scene setup.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly TextWriter _console = Console.Out;
	protected readonly StringWriter Log = new StringWriter();

	protected GameTest() {
		Environment.SetEnvironmentVariable("SAVE_DIR", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid()));
		Globals.READY_TO_SHOOT = false;
		Globals.TUTORIAL_IN_PROGRESS = false;
		FB.IsLoggedIn = false;
		Console.SetOut(Log);
		Scenes.Boot();
	}

	public void Dispose() {
		Console.SetOut(_console);
		Directory.Delete(Application.persistentDataPath, true);
	}

	protected void Do(params string[] commands) {
		foreach (string command in commands) Scenes.Do(command);
	}

	protected string Scene { get { return SceneManager.GetActiveScene().name; } }

	protected GameplayController1_H Level1 { get { return UnityEngine.Object.FindObjectOfType<GameplayController1_H>(); } }

	protected static Level Saved(string key) {
		XMLUtils xml = new XMLUtils();
		return (Level)xml.DeserializeObject(xml.LoadXML(key));
	}

	protected static void Save(string key, Level level) {
		XMLUtils xml = new XMLUtils();
		xml.CreateXML(key, xml.SerializeObject(level));
	}

	protected static int Count(string name) {
		return Engine._objects.Count(o => o.name == name);
	}

	/// <summary>Through the splash and into level 1, until the tutorial shows the cannon.</summary>
	protected void StartLevel1() {
		Do("wait 3", "scene Gameplay1_H", "wait 3");
	}

	/// <summary>The three tutorial steps; the press on the fire button fires Hillary1.</summary>
	protected void PassTutorial(string force = "-20") {
		Do("drag 200 500", "slider " + force, "fire");
	}
}
