/*
 * Plays the game's jobs through host commands and single engine frames, then checks the host's
 * report line, the saved keys and the ad stub's state. The constructor gives each test its own
 * empty prefs file and a new ad object. game() reaches newScene with the tutorial marked as seen,
 * and mouse() runs one frame with a press or a release.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of the game, played through the host's scenes and the engine loop. The scripts keep their
// state in statics, so these tests stay in one class and run one at a time.
public class jobTests {
	public jobTests() {
		// GetTempFileName makes an empty file, so Read sees no lines and every key starts missing.
		PlayerPrefs.path = Path.GetTempFileName();
		Menu.admobObj = new AdMobPlugin();
		// bannerLoaded is static, so the new ad object above leaves it as the last test left it.
		AdMobPlugin.bannerLoaded = false;
	}

	static void run(params string[] commands) {
		foreach(var c in commands)
			host.run(c);
	}

	static GameObject find(string name) => Engine.objects.First(o => o.name == name);
	static string texture(string name) => find(name).renderer.material.mainTexture.name;
	static int score => int.Parse(find("scoreOnScreen").GetComponent<TextMesh>().text);

	static void game() {
		// With tutorial saved as 1, click play leads straight into newScene, as gameOpens checks.
		PlayerPrefs.SetInt("tutorial", 1);
		host.start();
		run("click play");
	}

	// One frame with the mouse pressed or released on an object, for what shows between the two.
	static void mouse(string name, bool press) {
		// Unlike host.run's click, which presses, runs a frame, releases and runs two more, this
		// runs a single frame, so what shows between press and release can be asserted.
		Input.pointer = name;
		Input.press = press;
		Input.release = !press;
		Engine.Frame();
	}

	[Fact]
	public void menuOpens() {
		PlayerPrefs.SetInt("highscore", 12);
		PlayerPrefs.SetInt("music", 1);
		host.start();
		// A field of view of 60 gives a half-angle of pi/6, so 10·tan(pi/6) ≈ 5.774; the 1280 by
		// 720 aspect of 16/9 makes the width ≈ 10.264.
		Assert.Equal(10 * Math.Tan(Math.PI / 6), menuScript.frustumHeight, 3);
		Assert.Equal(10 * Math.Tan(Math.PI / 6) * 16 / 9, menuScript.frustumWidth, 3);
		Assert.StartsWith("scene menu | shown play musicOff about | texts 12 0 | music off | saved highscore=12 lastscoregain=0 music=1", host.report());
		Assert.True(Menu.admobObj.bannerRequested && AdMobPlugin.bannerLoaded && Menu.admobObj.interstitialLoaded);
	}

	[Fact]
	public void playShowsTheTutorialOnlyTheFirstTime() {
		host.start();
		// Stopping the menu music first means isPlaying after the press can only come from the
		// press.
		Camera.main.audio.Stop();
		mouse("play", true);
		Assert.True(Camera.main.audio.isPlaying);
		mouse("play", false);
		Engine.Frame();
		Assert.StartsWith("scene menu | shown tutorial |", host.report());
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		run("escape");
		Assert.Equal("newScene", Engine.scene);
		run("escape", "click play");
		Assert.Equal("newScene", Engine.scene);
	}

	[Fact]
	public void musicToggleKeepsTheGameSilent() {
		game();
		run("escape", "click music");
		Assert.Contains("shown play musicOff about | texts 0 0 | music off | saved highscore=0 lastscoregain=0 music=1", host.report());
		run("click play", "touch left");
		Assert.False(mainController.jumpSound.isPlaying || mainController.music.isPlaying);
		run("escape", "click musicOff");
		Assert.Contains("shown play music about | texts 0 0 | music on | saved highscore=0 lastscoregain=0 music=0", host.report());
	}

	[Fact]
	public void aboutOpensTheDeveloperPage() {
		var output = new StringWriter();
		var stdout = Console.Out;
		Console.SetOut(output);
		host.start();
		mouse("about", true);
		Assert.Equal("more-apps_s", texture("about"));
		// The release lands on no object: nothing has that name, so Raycast misses, every button
		// is drawn unselected and no page opens.
		mouse("nothing", false);
		Assert.Equal(new[] { "more-apps_un", "Yes_un", "No_un" }, new[] { "about", "exitYes", "exitNo" }.Select(texture));
		Assert.DoesNotContain("open ", output.ToString());
		run("click about");
		Console.SetOut(stdout);
		Assert.Contains("open https://play.google.com/store/apps/developer?id=", output.ToString());
		Assert.Equal("more-apps_un", texture("about"));
	}

	[Fact]
	public void escapeOnTheMenuQuits() {
		host.start();
		run("escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void gameOpens() {
		// These are leftovers from an earlier game, which game() is expected to reset: speedx goes
		// back to 10 and both flags to false.
		baseObject.isgameover = baseObject.isPause = true;
		baseObject.totalscore = 99;
		movement.speedx = 14;
		game();
		Assert.Equal("scene newScene | shown player pause | texts 0@30 | music on | speedx 10.0 | sections 1.28 23.68 46.08 | y 0.00 | saved highscore=0 lastscoregain=0 music=0 tutorial=1", host.report());
		Assert.False(baseObject.isgameover || baseObject.isPause);
		Assert.All(new[] { "bg", "backgroundmoving", "scoreOnScreenbg" }, n => Assert.Contains(Engine.objects, o => o.name == n));
		Assert.True(AdMobPlugin.bannerLoaded);
	}

	[Fact]
	public void scoreAndMovingBackground() {
		game();
		var x = find("backgroundmoving").transform.position.x;
		// wait 1 runs 60 frames of 1/60 s, so the background is expected 15 further left.
		run("wait 1");
		Assert.InRange(score, 8, 10);
		Assert.Equal(x - 15, find("backgroundmoving").transform.position.x, 1);
		run("wait 0.4");
		Assert.InRange(find("backgroundmoving").transform.position.x, 20, 22);
	}

	[Fact]
	public void meetingASectionQueuesTheNext() {
		game();
		run("wait 0.5");
		var first = find("pattern_1");
		var second = find("pattern_2").transform.position.x;
		var x = first.transform.position.x;
		Menu.admobObj.hideBanner();
		// meet picks the first object tagged patter, pattern_1. The next section should stand 70
		// past where pattern_1 stood, measured against pattern_2 so the frames' movement cancels
		// out.
		run("meet patter");
		Assert.DoesNotContain(first, Engine.objects);
		var next = Engine.objects.Last(o => o.tag == "patter");
		Assert.Equal(x + 70 - second, next.transform.position.x - find("pattern_2").transform.position.x, 3);
		// Speed rises by 0.3 per section, from 10 to 10.3, while tempspeedx keeps the value from
		// before.
		Assert.Equal(10.3f, movement.speedx, 3);
		Assert.Equal(10, movement.tempspeedx);
		Assert.True(AdMobPlugin.bannerLoaded);
	}

	[Fact]
	public void sectionRangeAndSpeedLimit() {
		game();
		int highest = 0;
		// From 10, sixteen meets reach 14.8 and the seventeenth gives 15.1; after that the speed
		// stays, since only speeds under 15 rise. Raising totalscore to 150 halfway widens the
		// pattern range from 1–6 to 1–12.
		for(int i = 0; i < 60; i++){
			var speed = movement.speedx;
			if(i == 30)
				baseObject.totalscore = 150;
			run("meet patter");
			Assert.Equal(speed, movement.tempspeedx);
			Assert.Equal(speed < 15 ? speed + 0.3f : speed, movement.speedx);
			var pattern = int.Parse(Engine.objects.Last(o => o.tag == "patter").name.Split('_')[1]);
			Assert.InRange(pattern, 1, i < 30 ? 6 : 12);
			highest = Math.Max(highest, pattern);
		}
		Assert.InRange(movement.speedx, 15, 15.3f);
		Assert.InRange(highest, 7, 12);
	}

	[Fact]
	public void jumpAtMostTwiceAndDuck() {
		game();
		run("touch left");
		Assert.True(mainController.jumpSound.isPlaying);
		Assert.True(find("mainPlayer").transform.position.y > 0);
		run("touch left", "touch left");
		Assert.Equal(2, mainController.jumpCounter);
		run("release", "wait 1");
		Assert.Equal(0, find("mainPlayer").transform.position.y);
		run("touch right");
		Assert.Contains("shown playerSmall pause", host.report());
		run("touch left", "wait 0.2");
		Assert.Contains("shown playerSmall pause", host.report());
		run("release");
		Assert.Contains("shown player pause", host.report());
		// A right-half touch and a press on pause land in the same frame. The host adds baseObject
		// before mainController, so the pause is seen first and the player does not duck.
		Input.fingers.Add(new Touch { position = new Vector2(Screen.width * 0.75f, 0), phase = TouchPhase.Began });
		mouse("pause", true);
		Assert.False(find("mainPlayer").GetComponent<mainController>().down);
	}

	[Fact]
	public void pauseFreezesUntilResume() {
		game();
		run("wait 0.5", "click pause");
		Assert.False(AdMobPlugin.bannerLoaded);
		var paused = host.report();
		Assert.Contains("shown player resume | texts " + score + "@30 | music off", paused);
		run("wait 1");
		Assert.Equal(paused, host.report());
		run("click resume", "wait 0.5");
		Assert.Contains("shown player pause | texts " + score + "@30 | music on", host.report());
		Assert.NotEqual(paused, host.report());
		// Regaining focus pauses the game again: the report then stays the same through wait 1 and
		// shows resume.
		run("focus true");
		paused = host.report();
		run("wait 1");
		Assert.Equal(paused, host.report());
		Assert.Contains("shown player resume", paused);
	}

	[Fact]
	public void gameOverKeepsTheBestScore() {
		game();
		run("wait 1", "meet gameover");
		var over = host.report();
		var best = baseObject.totalscore;
		Assert.Contains("texts GAME OVER@60 | music off", over);
		Assert.EndsWith($"saved highscore={best} lastscoregain={best} music=0 tutorial=1", over);
		// The game-over screen holds for 0.5 s and is back on the menu by 1 s, after one
		// interstitial, with the next one loaded.
		run("wait 0.5");
		Assert.Equal(over, host.report());
		run("wait 0.5");
		Assert.StartsWith($"scene menu | shown play music about | texts {best} {best} |", host.report());
		Assert.Equal(1, Menu.admobObj.interstitialsShown);
		Assert.True(Menu.admobObj.interstitialLoaded);
		// A game over straight after play sets lastscoregain to 0, but the highscore stays.
		run("click play", "meet gameover");
		Assert.EndsWith($"saved highscore={best} lastscoregain=0 music=0 tutorial=1", host.report());
		run("meet base");
		Assert.True(mainController.checkGround);
	}

	[Fact]
	public void escapeInTheGameSavesTheScores() {
		PlayerPrefs.SetInt("highscore", 20);
		game();
		run("wait 1");
		var last = score;
		run("escape");
		// A score after 1 s is below the saved 20, so escape saves it as lastscoregain and keeps
		// highscore at 20.
		Assert.StartsWith($"scene menu | shown play music about | texts 20 {last} | music on | saved highscore=20 lastscoregain={last}", host.report());
	}
}
