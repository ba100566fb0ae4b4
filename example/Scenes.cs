// The host's part for the game's scripts, as the Unity editor and its scene files would play it:
// sets up each scene's objects on SceneManager.sceneLoaded, runs the frames, and turns typed
// commands into a player's input. Scenes are not written; this stands in for them.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Boot must come first, because Status and the scene command read the scene list that Boot fills.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Index order is build order: Boot starts at index 0, and the scene command can load only a
	/// name found here.
	/// </summary>
	public static readonly string[] Names = { "Splash", "MainMenu", "Gameplay1_H", "Gameplay2_H" };

	static bool _subscribed;

	/// <summary>Starts the game at the splash screen, as a launch does.</summary>
	public static void Boot() {
		// Subscribing only once keeps a second Boot from running SetUp twice for each load.
		if (!_subscribed) SceneManager.sceneLoaded += (scene, mode) => SetUp(scene.name);
		_subscribed = true;
		Engine.Boot(Names);
	}

	/// <summary>
	/// Only the splash and the first level get objects; any other scene loads with nothing in it,
	/// so Status shows just its name.
	/// </summary>
	static void SetUp(string scene) {
		if (scene == "Splash") SetUpSplash();
		else if (scene == "Gameplay1_H") SetUpGameplay1();
		else Console.WriteLine("(" + scene + ": its scripts are not in this source, so the scene is empty)");
	}

	/// <summary>
	/// The position is set before parenting, and the parent setter keeps the world position, so x
	/// and y are world coordinates. An object made inactive here gives components added to it later
	/// no Awake or OnEnable until it is activated.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static void SetUpSplash() {
		Color clear = new Color(1, 1, 1, 0);
		GameObject canvas = Make("Canvas");
		SplashController splash = Make("SplashController").AddComponent<SplashController>();
		splash._bg = Make("Background", canvas).AddComponent<Image>();
		splash._logo = Make("Logo", canvas).AddComponent<Image>();
		splash._header = Make("Header", canvas).AddComponent<Text>();
		// All three start as fully transparent white.
		splash._bg.color = splash._logo.color = splash._header.color = clear;
		Make("XMLUtils").AddComponent<XMLUtils>();
		Make("StoreEventListener").AddComponent<StoreEventListener>();
		MakeSoundController();
	}

	/// <summary>
	/// Every public AudioSource field of SoundController gets its own child object holding a fresh
	/// AudioSource, named after the field with leading underscores dropped, so a field _name gets a
	/// child called name.
	/// </summary>
	static void MakeSoundController() {
		GameObject sounds = Make("SoundController");
		SoundController controller = sounds.AddComponent<SoundController>();
		foreach (FieldInfo f in typeof(SoundController).GetFields().Where(f => f.FieldType == typeof(AudioSource))) {
			f.SetValue(controller, Make(f.Name.TrimStart('_'), sounds).AddComponent<AudioSource>());
		}
	}

	/// <summary>
	/// The SelfDestroy with a delay of 1 is copied to every clone, since cloning copies each
	/// component's fields.
	/// </summary>
	static GameObject Prefab(string name) {
		GameObject prefab = Engine.Prefab(name);
		prefab.AddComponent<SelfDestroy>()._delay = 1;
		return prefab;
	}

	static void SetUpGameplay1() {
		GameObject camera = Make("Main Camera");
		// Camera.main finds the camera by this tag, and the Cannon's drag turns on it; a size of
		// 7.5 makes the 720 screen pixels 15 world units high.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 7.5f;
		Make("Background").AddComponent<Parallex>().scrollSpeed = 0.2f;
		// Made only when none is active, so one carried over from an earlier scene is not doubled.
		if (UnityEngine.Object.FindObjectOfType<XMLUtils>() == null) Make("XMLUtils").AddComponent<XMLUtils>();
		if (UnityEngine.Object.FindObjectOfType<SoundController>() == null) MakeSoundController();

		GameObject elements = Make("Elements");
		Make("Boundary", elements, true, 0, -8).tag = "Boundary";
		Make("Wood", elements, true, 6, -2).AddComponent<Enemy>()._health = 20;
		GameObject bomb = Make("Bomb", elements, true, 7, -3.5f);
		bomb.AddComponent<Animator>();
		bomb.AddComponent<SmallBomb>();
		// Added disabled, so it gets neither Start nor Update until something enables it.
		bomb.AddComponent<SelfDestroy>().enabled = false;
		GameObject trump = Make("Trump", Make("Badguys"), true, 8, -2);
		trump.tag = "Trump";
		trump.AddComponent<Enemy>()._health = 30;

		// Added before its fields are filled, so its Awake and OnEnable run with them unset; its
		// Start waits for the next frame, when everything below is in place.
		GameplayController1_H c = Make("GameplayController").AddComponent<GameplayController1_H>();
		c._canvas = Make("Canvas");
		c._goodguys = Make("Goodguys");
		c._cannon = Make("Cannon", null, true, -5.5f, -2.5f);
		c._cannon.AddComponent<Cannon>();
		c._animCanon = c._cannon.AddComponent<Animator>();
		// All three characters share one puff prefab.
		GameObject puff = Prefab("Puff");
		c._hillary1 = MakeCharacter("Hillary1", puff, -5.5f, -2.5f);
		c._hillary2 = MakeCharacter("Hillary2", puff, -7.5f, -3.5f);
		c._hillary3 = MakeCharacter("Hillary3", puff, -8.5f, -3.5f);
		c._dotPrefab = Engine.Prefab("Dot");
		c._prefabSmoke1 = Prefab("Smoke");
		c._textEffectPrefab = Engine.Prefab("ScoreText");
		c._textEffectPrefab.AddComponent<Text>();
		c._textEffectPrefab.AddComponent<ScoreEffect>();

		c._gameover = Make("Gameover", c._canvas, false);
		c._gameoverFailed = Make("GameoverFailed", c._canvas, false);
		c._1stars = Make("1Stars", c._gameover, false);
		c._2stars = Make("2Stars", c._gameover, false);
		c._3stars = Make("3Stars", c._gameover, false);
		c._gameoverScore = Make("GameoverScore", c._gameover).AddComponent<Text>();
		c._gameoverHighscore = Make("GameoverHighscore", c._gameover).AddComponent<Text>();
		c._pauseBoard = Make("PauseBoard", c._canvas, false);
		c._hand = Make("Hand", c._canvas, false);
		c._tutCanon = Make("TutCanon", c._canvas, false);
		c._tutSlider = Make("TutSlider", c._canvas, false);
		c._tutFireButton = Make("TutFireButton", c._canvas, false);
		c._tutYouAreReady = Make("TutYouAreReady", c._canvas, false);
		c._btnShare = Make("BtnShare", c._canvas, false);
		// Starts locked; the slider command refuses input until the controller makes it
		// interactable.
		c._forceSlider = Make("ForceSlider", c._canvas).AddComponent<Slider>();
		c._forceSlider.interactable = false;
		c._scoreText = Make("ScoreText", c._canvas).AddComponent<Text>();
		c._scoreText.text = "0";
		c._highscoreText = Make("HighscoreText", c._canvas).AddComponent<Text>();
	}

	static GameObject MakeCharacter(string name, GameObject puff, float x, float y) {
		GameObject character = Make(name, null, true, x, y);
		character.AddComponent<Animator>();
		character.AddComponent<Rigidbody2D>();
		character.AddComponent<Player>()._prefabPuff = puff;
		return character;
	}

	/// <summary>Carries out one typed command as a player's input, then prints the status line.</summary>
	public static void Do(string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing: no frame runs and no status prints.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		GameplayController1_H c = UnityEngine.Object.FindObjectOfType<GameplayController1_H>();
		try {
			switch (w[0]) {
			// wait runs its own frames (wait 0.5 runs 30), so the single frame below is skipped
			// for it.
			case "wait": Engine.Run(Number(w[1])); break;
			// The load happens at the end of the frame run below, which also sets up the new scene
			// before the status prints.
			case "scene": SceneManager.LoadScene(w[1]); break;
			case "signin": FB.IsLoggedIn = true; break;
			case "escape": Engine.Press(KeyCode.Escape); break;
			// Each object receives the other with opposite x velocities of the given size. For
			// example, hit Hillary1 Wood 25 gives Wood a damage of 25, taking its health of 20 to
			// -5, so Wood is destroyed at the end of this command's frame.
			case "hit":
				GameObject a = Find(w[1]), b = Find(w[2]);
				// Find has already reported the missing name; no frame runs.
				if (a == null || b == null) return;
				a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b, relativeVelocity = new Vector2(Number(w[3]), 0) });
				b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a, relativeVelocity = new Vector2(-Number(w[3]), 0) });
				break;
			default:
				if (c == null) {
					Console.WriteLine("No level here for: " + line);
					return;
				}
				if (!Play(c, w, line)) return;
				break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine("Could not read: " + line);
			return;
		} catch (Exception e) {
			Console.WriteLine(e);
		}
		if (w[0] != "wait") Engine.Frame();
		Console.WriteLine(Status());
	}

	static bool Play(GameplayController1_H c, string[] w, string line) {
		switch (w[0]) {
		case "drag":
			// These are screen pixels: with the camera at the origin, drag 1000 500 maps to world
			// (7.5, 2.92), about 22.6 degrees from the cannon at (-5.5, -2.5).
			Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]));
			c._cannon.SendMessage("OnMouseDrag");
			break;
		case "slider":
			if (!c._forceSlider.interactable) {
				Console.WriteLine("The slider is not interactable yet");
				return false;
			}
			c._forceSlider.value = Number(w[1]);
			// Setting the value does not call the controller, so ForceSlider is called by hand
			// with it.
			c.ForceSlider(c._forceSlider.value);
			break;
		case "fire": c.Shoot(); break;
		case "pause": c.OnPause(); break;
		case "resume": c.OnUnpause(); break;
		case "restart": c.OnRestartClick(); break;
		case "menu": c.OnMainMenuClick(); break;
		case "next": c.OnNextClick(); break;
		case "share": c.OnShare(); break;
		default: Console.WriteLine("Unknown command: " + line); return false;
		}
		return true;
	}

	static float Number(string s) {
		// Invariant culture reads 0.5 the same in every locale; text that is not a number throws
		// FormatException, which Do catches.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name) {
		// Only active objects are found.
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("No object named " + name);
		return go;
	}

	/// <summary>One line of what the screen shows.</summary>
	public static string Status() {
		string s = "== " + SceneManager.GetActiveScene().name;
		GameplayController1_H c = UnityEngine.Object.FindObjectOfType<GameplayController1_H>();
		if (c == null) return s;
		s += " | score " + c._scoreText.text + " | best " + c._highscoreText.text;
		// Each panel is tested by its own active flag, so a star panel shows even when Gameover,
		// its parent, is inactive.
		foreach (GameObject panel in new[] { c._tutCanon, c._tutSlider, c._tutFireButton, c._tutYouAreReady, c._pauseBoard, c._btnShare, c._gameoverFailed, c._1stars, c._2stars, c._3stars }) {
			if (panel.activeSelf) s += " | " + panel.name;
		}
		if (c._gameover.activeSelf) s += " | Gameover " + c._gameoverScore.text + " " + c._gameoverHighscore.text;
		return s;
	}
}
