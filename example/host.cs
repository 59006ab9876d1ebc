// The host: does Unity's part for the game and no more. It builds the two scenes' objects in code, runs
// frames of 1/60 s, and turns the commands typed on standard input into touches, clicks and keys.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class host {
	static readonly string[] buttons = { "play", "music", "musicOff", "about", "tutorial", "pause", "resume", "player", "playerSmall" };

	public static void Main() {
		start();
		Console.WriteLine(report());
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			run(line);
			Console.WriteLine(report());
		}
	}

	// Registers the scenes and the prefabs' parts, and opens the menu.
	public static void start() {
		Engine.scenes["menu"] = () => {
			var cam = camera();
			cam.AddComponent<AudioSource>().playOnAwake = true;
			cam.AddComponent<menuScript>();
		};
		Engine.scenes["newScene"] = () => {
			camera();
			var player = new GameObject("mainPlayer");
			player.AddComponent<CharacterController>();
			player.AddComponent<AudioSource>();
			player.AddComponent<AudioSource>();
			// baseObject runs before mainController, so a press on pause marks istouchright before that frame's touch is read.
			player.AddComponent<baseObject>();
			player.AddComponent<mainController>();
			player.AddComponent<characterCollision>();
			new GameObject("player").transform.parent = player.transform;
			new GameObject("playerSmall").transform.parent = player.transform;
		};
		Resources.prefab = (path, g) => {
			if(path.EndsWith("Text") || path.EndsWith("scoreOnScreen"))
				g.AddComponent<TextMesh>();
			if(path.StartsWith("prefab/pattern_")){
				g.tag = "patter";
				g.AddComponent<movement>();
			}
		};
		Engine.quit = false;
		Time.time = 0;
		Input.fingers.Clear();
		Engine.Load("menu");
		Engine.Frame();
	}

	static GameObject camera() {
		var cam = new GameObject("camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		return cam;
	}

	// Carries out one command, then runs one more frame so that what it started shows.
	public static void run(string line) {
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		switch(words[0]){
		case "wait":
			for(int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); i > 0; i--)
				Engine.Frame();
			return;
		case "click":
			Input.pointer = arg;
			Input.press = true;
			Engine.Frame();
			Input.release = true;
			break;
		case "touch":
			Input.fingers.Add(new Touch { position = new Vector2(Screen.width * (arg == "left" ? 0.25f : 0.75f), Screen.height / 2), phase = TouchPhase.Began });
			break;
		case "release":
			Input.fingers.Clear();
			break;
		case "escape":
			Input.key = KeyCode.Escape;
			break;
		case "meet":
			var player = GameObject.Find("mainPlayer");
			if(player != null){
				var other = Engine.objects.FirstOrDefault(o => o.tag == arg) ?? new GameObject(arg) { tag = arg };
				Engine.Meet(player, other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
			}
			break;
		case "focus":
			Engine.Focus(arg == "true");
			break;
		default:
			Console.WriteLine("commands: wait S, click NAME, touch left|right, release, escape, meet TAG, focus true|false");
			return;
		}
		Engine.Frame();
		Engine.Frame();
	}

	// What the jobs change: scene, shown buttons, texts (@font size), music, speed, sections' x, player's height, saved keys.
	public static string report() {
		var shown = Engine.objects.Where(o => o.active && buttons.Contains(o.name)).Select(o => o.name);
		var texts = Engine.objects.Where(o => o.active).Select(o => o.GetComponent<TextMesh>()).Where(t => t != null).Select(t => t.text + (t.fontSize > 0 ? "@" + t.fontSize : ""));
		var music = Engine.scene == "menu" ? Camera.main.audio : mainController.music;
		var s = $"scene {Engine.scene} | shown {string.Join(" ", shown)} | texts {string.Join(" ", texts)} | music {(music.isPlaying ? "on" : "off")}";
		if(Engine.scene == "newScene"){
			var sections = Engine.objects.Where(o => o.tag == "patter").Select(o => o.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture));
			s += $" | speedx {movement.speedx.ToString("0.0", CultureInfo.InvariantCulture)} | sections {string.Join(" ", sections)} | y {GameObject.Find("mainPlayer").transform.position.y.ToString("0.00", CultureInfo.InvariantCulture)}";
		}
		var keys = new[] { "highscore", "lastscoregain", "music", "tutorial" }.Where(PlayerPrefs.HasKey);
		return s + " | saved " + string.Join(" ", keys.Select(k => k + "=" + PlayerPrefs.GetInt(k)));
	}
}
