/*
 * Plays the example's levels through Program.command and checks both the objects they leave and
 * the console text. The constructor resets the engine's static state, captures Console output into
 * one buffer and loads the menu, so each test begins on level 0 with the menu's prints already
 * buffered. Tests call printed to read and empty that buffer, discarding text before the step they
 * check, and play moves on to the game level first.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// One test a job of ../shared/JOBS.md, played through the example's levels from the menu on. The engine stand-in's
/// state is static, so the tests share one class and run one at a time, each starting from Application.Quit.
public class JobTests {
	readonly StringWriter output = new StringWriter();

	public JobTests () {
		Application.Quit();
		// Redirected before start so the menu's first prints are captured; the first test reads
		// them without sending anything.
		Console.SetOut(output);
		Program.start();
	}

	/// What the stand-ins printed since the last call.
	string printed () {
		var text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	static T find<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	static void send (string line) {
		Program.command(line);
	}

	void play () {
		send("send UIManager playClicked");
		printed();
	}

	[Fact]
	public void menuShowsAnInterstitialAndCachesTheNext () {
		Assert.Contains("interstitial shown at Default" + Environment.NewLine + "Chartboost: interstitial cached", printed());
	}

	[Fact]
	public void playClicksOnceAndLoadsTheLoadingLevel () {
		// Set to true first so the assertion shows the click itself clears loop.
		find<AudioSource>("SoundManager").loop = true;
		send("send UIManager playClicked");
		Assert.False(find<AudioSource>("SoundManager").loop);
		Assert.Contains("SoundManager plays click" + Environment.NewLine + "Level 1 loaded", printed());
	}

	[Fact]
	public void moreAppsClicksAndShowsMoreApps () {
		send("send UIManager moreAppsClicked");
		Assert.Contains("SoundManager plays click" + Environment.NewLine + "Chartboost: More Apps shown", printed());
	}

	[Fact]
	public void rateUsClicksAndOpensTheStorePage () {
		send("send UIManager rateUsClicked");
		Assert.Contains("SoundManager plays click" + Environment.NewLine + "Opened https://store.example/apps/horse", printed());
	}

	[Fact]
	public void loadingLoadsTheGameWithTimeRunning () {
		// Zeroed beforehand so the test shows the path into the game sets it back to 1.
		Time.timeScale = 0;
		play();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void gameStartsAtFullHealthAndNoScore () {
		play();
		Assert.Equal("100%", find<Text>("HealthText").text);
		Assert.Equal(1, find<Slider>("HealthBar").value);
		Assert.Equal("Score: 0", find<Text>("ScoreText").text);
	}

	[Fact]
	public void timedAdComesAtDifferenceInTimeAndNotWhilePaused () {
		play();
		// wait 29 is 1450 frames plus five, 29.1 s, still short of differenceInTime 30; wait 1
		// then crosses it.
		send("wait 29");
		Assert.DoesNotContain("interstitial", printed());
		send("wait 1");
		Assert.Contains("interstitial shown at Default" + Environment.NewLine + "Chartboost: interstitial cached", printed());
		send("send UIManager pauseClicked");
		printed();
		// Pausing sets time scale 0, so these 3000 frames add nothing to Time.time.
		send("wait 60");
		Assert.DoesNotContain("interstitial", printed());
	}

	[Fact]
	public void healthAtTwoOrBelowEndsTheGame () {
		play();
		send("hit Bench");
		// One Bench hit gives the 5 points read at game over; 50 calls take health from 100 to 99,
		// so each call takes 0.02.
		send("send MainCamera decreaseHorseHealth 50");
		Assert.Equal("99%", find<Text>("HealthText").text);
		Assert.Equal(0.99, find<Slider>("HealthBar").value, 4);
		// The 4901st call takes health from just over 2 to just under: the next one ends the game.
		send("send MainCamera decreaseHorseHealth 4851");
		Assert.Equal("fast_walk", find<Animator>("Horse").state);
		Assert.NotNull(GameObject.Find("CNControlCamera"));
		// This call kills the horse, switches it to dead_state and hides the joystick camera; a
		// further call must print no exception.
		send("send MainCamera decreaseHorseHealth");
		Assert.Equal("dead_state", find<Animator>("Horse").state);
		Assert.Null(GameObject.Find("CNControlCamera"));
		send("send MainCamera decreaseHorseHealth");
		Assert.DoesNotContain("Exception", printed());
		// Game over follows within this second: the horse is gone, the panel and an interstitial
		// are shown, and time scale is back at 1.
		send("wait 1");
		Assert.Equal("YOUR SCORE: 5", find<Text>("GameOverScore").text);
		Assert.Null(GameObject.Find("Horse"));
		Assert.NotNull(GameObject.Find("GameOverPanel"));
		Assert.Contains("interstitial shown", printed());
		Assert.Equal("click", find<SoundManager>("SoundManager").soundToPlay.name);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void healthGrowsOnlyUnderAHundred () {
		play();
		// At full health an increase changes nothing; 100 decreases leave 98, and 80 increases
		// bring it back only to 99.
		send("send MainCamera increaseHorseHealth");
		Assert.Equal(1, find<Slider>("HealthBar").value);
		send("send MainCamera decreaseHorseHealth 100");
		send("send MainCamera increaseHorseHealth 80");
		Assert.Equal("99%", find<Text>("HealthText").text);
		Assert.Equal(0.99, find<Slider>("HealthBar").value, 4);
	}

	[Fact]
	public void listedObjectsScoreOnceAndOthersNothing () {
		play();
		var names = new[] { "Traffic_Lights", "Signboard1", "Signboard2", "Hydrant", "Drinking_Fountain", "Bin", "Bench", "Lamppost", "Phone Booth", "Bus_Stop", "Police_Car", "Yellow_Car", "ambulance" };
		// A set position lets the test see that hits move the horse's y to 0.04.
		find<Transform>("Horse").position = new Vector3(1, 2, 3);
		foreach (var name in names) {
			send("hit " + name);
		}
		Assert.Equal("Score: 65", find<Text>("ScoreText").text);
		// Splitting on the trash line gives one more piece than its count, so each of the 13 hits
		// played it once.
		Assert.Equal(names.Length + 1, printed().Split("SoundManager plays trash").Length);
		Assert.Equal(10.5f, find<Rigidbody>("already_collided").velocity.z);
		Assert.Equal(0.04f, find<Transform>("Horse").position.y);
		Assert.Equal("slow_running", find<SoundManager>("SoundManager").soundToPlay.name);
		// Repeat hits reuse the existing object; neither this name nor Tree scores or plays a
		// sound.
		send("hit already_collided");
		send("hit Tree");
		Assert.Equal("Score: 65", find<Text>("ScoreText").text);
		Assert.DoesNotContain("plays", printed());
	}

	[Fact]
	public void jumpDependsOnTheHorseStateAndAlwaysSounds () {
		play();
		// Each pair is a state set straight on the animator and the state the jump must leave.
		foreach (var states in new[] { "idle_sta jump", "Slow_Walk jump_slow", "fast_walk jump_fast", "run run" }) {
			send("state " + states.Split(' ')[0]);
			printed();
			send("send UIManager jumpHorse");
			Assert.Equal(states.Split(' ')[1], find<Animator>("Horse").state);
			Assert.Contains("SoundManager plays jump", printed());
			Assert.Equal("slow_running", find<SoundManager>("SoundManager").soundToPlay.name);
		}
	}

	[Fact]
	public void pauseShowsAnAdAndFreezesTheGame () {
		play();
		send("send UIManager pauseClicked");
		// The ad is cached before the click plays; pausing hides the joystick camera, shows the
		// panel and stops game time.
		Assert.Contains("interstitial cached at Default" + Environment.NewLine + "SoundManager plays click", printed());
		Assert.Null(GameObject.Find("CNControlCamera"));
		Assert.NotNull(GameObject.Find("PausePanel"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void resumeGoesOnWithTheGame () {
		play();
		send("send UIManager pauseClicked");
		printed();
		send("send UIManager resumeClicked");
		Assert.Contains("SoundManager plays click", printed());
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("PausePanel"));
		Assert.NotNull(GameObject.Find("CNControlCamera"));
	}

	[Fact]
	public void replayStartsAFreshGame () {
		play();
		send("hit Hydrant");
		send("send MainCamera decreaseHorseHealth 100");
		send("send UIManager pauseClicked");
		printed();
		send("send UIManager replayClicked");
		// Replay goes through the loading level again, and the game level is built fresh, so score
		// and health start over.
		Assert.Contains("SoundManager plays click" + Environment.NewLine + "Level 1 loaded" + Environment.NewLine + "Level 2 loaded", printed());
		Assert.Equal("Score: 0", find<Text>("ScoreText").text);
		Assert.Equal("100%", find<Text>("HealthText").text);
	}

	[Fact]
	public void mainMenuReturnsToTheMenuAndItsAd () {
		play();
		send("send UIManager pauseClicked");
		printed();
		// Returning loads level 0, whose menu shows an interstitial, with time scale 1 and music
		// still playing.
		send("send UIManager mainMenuClickec");
		Assert.Contains("SoundManager plays click" + Environment.NewLine + "Level 0 loaded" + Environment.NewLine + "Chartboost: interstitial shown", printed());
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.True(find<AudioSource>("MusicManager").isPlaying);
	}

	[Fact]
	public void musicWrapsAndPausesAndResumes () {
		var music = find<MusicManager>("MusicManager");
		Assert.Contains("MusicManager plays song1", printed());
		send("send MusicManager changeMusic");
		Assert.Contains("MusicManager plays song2", printed());
		// Setting currentSong to the last index makes the next change wrap to song1.
		music.currentSong = 2;
		send("send MusicManager changeMusic");
		Assert.Contains("MusicManager plays song1", printed());
		send("send MusicManager pauseMusic");
		music.currentSong = 4;
		send("wait 1");
		Assert.False(find<AudioSource>("MusicManager").isPlaying);
		send("send MusicManager resumeMusic");
		Assert.Contains("MusicManager plays song2", printed());
		send("wait 90");
		Assert.Contains("MusicManager plays song2", printed());
	}

	[Fact]
	public void firstManagersOutliveLevelLoadsAndLaterCopiesRemoveThemselves () {
		// Level loads destroy only objects not marked kept, so these same objects must be found
		// after the menu reloads.
		var sound = GameObject.Find("SoundManager");
		var music = GameObject.Find("MusicManager");
		play();
		send("send UIManager mainMenuClickec");
		Assert.Same(sound, GameObject.Find("SoundManager"));
		Assert.Same(music, GameObject.Find("MusicManager"));
		Assert.DoesNotContain("MusicManager plays", printed());
		send("send UIManager rateUsClicked");
		Assert.Contains("SoundManager plays click", printed());
		// With both deactivated Find returns null, so no other active copy of either is left.
		sound.SetActive(false);
		music.SetActive(false);
		Assert.Null(GameObject.Find("SoundManager"));
		Assert.Null(GameObject.Find("MusicManager"));
	}
}
