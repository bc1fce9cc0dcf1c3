// The start: does the host's part that Unity and the scenes do. It builds each level's objects, runs frames of a
// fixed length and plays typed commands, one a line (send, hit, state, wait), printing what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Each frame lasts this many real seconds; game time grows by it times Time.timeScale, so 50
	/// frames make one second at scale 1.
	/// </summary>
	const float frameLength = 0.02f;
	/// <summary>
	/// Both the menu and the game level hand this to their AdsInappManager, whose showRateUs opens
	/// it.
	/// </summary>
	const string storePage = "https://store.example/apps/horse";

	public static void Main () {
		start();
		string line;
		// Reads until end of input, when ReadLine returns null; Quit then destroys every object
		// and resets time.
		while ((line = Console.ReadLine()) != null) {
			command(line);
		}
		Application.Quit();
	}

	/// Registers the three levels and loads the menu.
	public static void start () {
		// Levels must be registered first: LoadLevel only records the index, and the first frame's
		// end destroys unkept objects and calls levels[0]; the other four frames run the menu
		// scripts' Start and Update.
		Engine.levels[0] = menu;
		Engine.levels[1] = () => new GameObject("Loading").AddComponent<Loading>();
		Engine.levels[2] = game;
		Application.LoadLevel(0);
		frames(5);
	}

	static void menu () {
		var sound = new GameObject("SoundManager");
		// AddComponent sends Awake at once, so each AudioSource is added before its manager script
		// to exist by that Awake.
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>();
		var music = new GameObject("MusicManager");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>().songs = new[] { clip("song1", 120), clip("song2", 90), clip("song3", 150) };
		new GameObject("AdsInappManager").AddComponent<AdsInappManager>().storePageUrl = storePage;
		new GameObject("Menu").AddComponent<Menu>();
		new GameObject("UIManager").AddComponent<MenuUIManager>().clickSound = clip("click", 0.2f);
	}

	static void game () {
		var slowRunning = clip("slow_running", 2);
		// The tag lets Camera.main find this camera; the joystick camera below is untagged.
		var camera = new GameObject("MainCamera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		var main = camera.AddComponent<MainGameScript>();
		var joystickCamera = new GameObject("CNControlCamera").AddComponent<Camera>();
		var horse = new GameObject("Horse");
		horse.AddComponent<Animator>().CrossFade("fast_walk", 0);
		var horseScript = horse.AddComponent<Horse>();
		horseScript.trashSound = clip("trash", 1);
		horseScript.slowRunningSound = slowRunning;
		var ui = new GameObject("UIManager").AddComponent<MainGameUIManager>();
		ui.jumpSound = clip("jump", 0.5f);
		ui.slowRunSound = slowRunning;
		ui.clickSound = clip("click", 0.2f);
		ui.mainAnimal = horse;
		// Both panels start inactive, so Find and status treat them as hidden until activated.
		ui.pauseCanvas = panel("PausePanel");
		ui.gameOverCanvas = panel("GameOverPanel");
		ui.joystickCamera = joystickCamera;
		ui.gameOverScore = text("GameOverScore");
		new GameObject("AdsInappManager").AddComponent<AdsInappManager>().storePageUrl = storePage;
		main.differenceInTime = 30;
		main.mainAnimal = horse;
		main.healthBar = new GameObject("HealthBar").AddComponent<Slider>();
		main.healthText = text("HealthText");
		main.scoreText = text("ScoreText");
	}

	/// A blank placeholder for a missing sound file.
	static AudioClip clip (string name, float seconds) {
		// Mono at 44100 samples a second gives length = seconds; clip("click", 0.2f) is 8820
		// samples, 0.2 s.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static Image panel (string name) {
		var g = new GameObject(name);
		g.SetActive(false);
		return g.AddComponent<Image>();
	}

	static Text text (string name) {
		return new GameObject(name).AddComponent<Text>();
	}

	static void frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.frame(frameLength);
		}
	}

	/// Plays one command, runs a few frames, then prints what the screen shows.
	public static void command (string line) {
		// Splits on single spaces; rest rejoins everything after the command word, so hit Phone
		// Booth keeps the two-word name.
		var words = line.Split(' ');
		var rest = string.Join(" ", words.Skip(1));
		var horse = GameObject.Find("Horse");
		if (words[0] == "wait") {
			// A wait runs seconds / 0.02 frames, rounded: wait 1 is 50 frames, and the five below
			// make it 55, 1.1 game seconds at scale 1.
			frames((int)Math.Round(float.Parse(rest) / frameLength));
		} else if (words[0] == "send" && words.Length > 2) {
			var target = GameObject.Find(words[1]);
			if (target == null) {
				Console.WriteLine("No " + words[1] + " here");
			}
			// TIMES defaults to 1; the null check stops an unknown target from receiving anything.
			for (int i = words.Length > 3 ? int.Parse(words[3]) : 1; target != null && i > 0; i--) {
				target.SendMessage(words[2]);
			}
		} else if ((words[0] == "hit" || words[0] == "state") && horse == null) {
			Console.WriteLine("No Horse here");
		} else if (words[0] == "hit") {
			// Delivers the named object's Collider as if the horse's trigger touched it.
			horse.SendMessage("OnTriggerEnter", collider(rest));
		} else if (words[0] == "state") {
			horse.GetComponent<Animator>().CrossFade(rest, 0);
		} else {
			Console.WriteLine("Commands: send OBJECT METHOD [TIMES], hit NAME, state NAME, wait SECONDS");
		}
		// Every command is followed by five frames so Start, Update, coroutines and any requested
		// load happen before the status line.
		frames(5);
		Console.WriteLine(status());
	}

	/// The level's object of that name, made with a Collider and a Rigidbody where the level has none.
	static Collider collider (string name) {
		// Reuses the first active object of that name, else makes one that lasts until the next
		// load; repeat hits add no second Rigidbody.
		var g = GameObject.Find(name) ?? new GameObject(name);
		if (g.GetComponent<Rigidbody>() == null) {
			g.AddComponent<Rigidbody>();
		}
		return g.GetComponent<Collider>() ?? g.AddComponent<Collider>();
	}

	static string status () {
		var parts = new List<string> { "level " + Application.loadedLevel, "time scale " + Time.timeScale };
		foreach (var name in new[] { "ScoreText", "HealthText", "GameOverScore" }) {
			var text = GameObject.Find(name);
			if (text != null && text.GetComponent<Text>().text != null) {
				parts.Add("\"" + text.GetComponent<Text>().text + "\"");
			}
		}
		var bar = GameObject.Find("HealthBar");
		if (bar != null) {
			parts.Add("slider " + bar.GetComponent<Slider>().value);
		}
		parts.Add("shown: " + string.Join(", ", new[] { "PausePanel", "GameOverPanel", "CNControlCamera", "Horse" }.Where(n => GameObject.Find(n) != null)));
		var horse = GameObject.Find("Horse");
		if (horse != null) {
			parts.Add("horse " + horse.GetComponent<Animator>().state);
		}
		parts.Add("sound " + playing("SoundManager"));
		parts.Add("song " + playing("MusicManager"));
		return string.Join(" | ", parts);
	}

	static string playing (string name) {
		var source = GameObject.Find(name)?.GetComponent<AudioSource>();
		// A missing object gives null through ?. and so "none"; a non-looping clip past its length
		// also reports none.
		return source != null && source.isPlaying ? source.clip.name : "none";
	}
}
