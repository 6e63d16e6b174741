/*
 * Drives the Level and LevelKeys scenes with the host's typed commands (waits, axes, button
 * presses, keys, clicks and sent messages) and checks what results: the clock text, which menus
 * show, the AudioHandler's volumes, saved PlayerPrefs and stars. Frames run at a fixed 1/60 s, so
 * expected clock values and star counts follow from the number of frames waited. Each test starts
 * a scene, runs frames, then reads components by object name.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level's clock, pause menu, pause options, tutorial sign and stage clear menu.
/// </summary>
public class LevelMenuTests : GameTest
{
	[Fact]
	public void ClockStartsAtTheFirstMoveAndStandsStillWhilePaused ()
	{
		Start ("Level", "wait 30");
		// Thirty frames with no input leave the clock at zero, since it starts at the first move.
		Assert.Equal ("00:00.00", Text ("ClockText"));
		Run ("down Attack", "wait 90");
		// Ninety frames are 1.50 s; the pattern takes anything from 1.40 to 1.59.
		Assert.Matches (@"^00:01\.[45]\d$", Text ("ClockText"));
		Run ("click PauseButton");
		string paused = Text ("ClockText");
		Run ("wait 60");
		Assert.Equal (paused, Text ("ClockText"));
	}

	[Fact]
	public void ClockShowsMinutesPastOneMinute ()
	{
		Start ("Level", "down Attack", "wait 3700");
		// 3700 frames at 1/60 s are 61.67 s, shown as one minute and 1.6x seconds.
		Assert.Matches (@"^01:01\.6\d$", Text ("ClockText"));
	}

	[Fact]
	public void PauseStopsPlayAndItsButtonsResumeRestartOpenSettingsAndGoHome ()
	{
		Start ("Level", "wait 2", "click PauseButton", "axis Horizontal 1", "wait 30");
		Assert.True (GameManager.paused);
		Assert.True (Shown ("PauseMenu"));
		// Holding right for 30 frames while paused leaves the player at x 0.
		Assert.Equal (0, Position ("Player").x);
		Assert.False (Get<Animator> ("Player").enabled);
		Assert.False (Get<Animator> ("Undead").enabled);
		Assert.False (Get<Animator> ("Treasure1").enabled);
		Run ("click SettingsButton", "wait 1");
		Assert.True (Shown ("OptionsMenu"));
		Assert.False (Shown ("PauseMenu"));
		Run ("key Escape", "axis Horizontal 0", "click PlayButton", "wait 1");
		Assert.False (GameManager.paused);
		Assert.False (Shown ("PauseMenu"));
		Player first = player;
		Run ("click PauseButton", "click RestartButton");
		Assert.False (GameManager.paused);
		// Restart kills the current player at once and unpauses; a new Player object replaces it
		// within 61 frames.
		Assert.False (first.alive);
		Run ("wait 61");
		Assert.NotSame (first, player);
	}

	[Fact]
	public void HomeHidesTheControlsFadesTheMusicAndLeavesTheButtonsDead ()
	{
		Start ("Level", "wait 2", "click PauseButton");
		Sounds ();
		Run ("click HomeButton", "click PlayButton", "click RestartButton", "click SettingsButton");
		// After Home only its own click makes a sound: the later clicks do nothing, and the pause
		// menu stays up while the scene changes.
		Assert.Equal ("6:select 1", Sounds ());
		Assert.True (Shown ("PauseMenu"));
		Assert.False (Shown ("Controls"));
		Assert.True (Get<AudioHandler> ("AudioHandler").fadeMusic);
		Run ("wait 61");
		// Sixty-one frames after Home the main menu is loaded and the music has stopped.
		Assert.Equal ("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		Assert.False (Get<AudioHandler> ("AudioHandler").musicSource.isPlaying);
	}

	[Fact]
	public void KeyOptionsMoveTheHighlightChangeVolumesAndSaveOnBack ()
	{
		Start ("LevelKeys", "wait 2", "click PauseButton", "click SettingsButton", "wait 1");
		Assert.Equal ("100", Text ("SoundValue"));
		Run ("axis Vertical -1", "wait 3", "axis Vertical 0", "wait 1", "axis Horizontal -1", "wait 3");
		Assert.NotEqual (Color.white, Get<UnityEngine.UI.Text> ("SoundText").color);
		// The axis is held three frames yet the value drops only one step, from 100 to 90, so a
		// held axis changes a volume once.
		Assert.Equal ("90", Text ("SoundValue"));
		// The AudioHandler takes the shown value as a fraction: 90 gives 0.9.
		Assert.Equal (0.9f, Get<AudioHandler> ("AudioHandler").sfxVolume);
		Run ("axis Horizontal 0", "axis Vertical -1", "wait 1", "axis Vertical 0", "key X");
		Assert.False (Shown ("OptionsMenu"));
		Assert.True (Shown ("PauseMenu"));
		// Key X on the back row closes the options and saves 90.
		Assert.Equal (90, PlayerPrefs.GetInt ("sfxVolume", 0));
		// Escape closes without saving
		Run ("click SettingsButton", "axis Vertical 1", "wait 1", "axis Vertical 0", "axis Horizontal -1", "wait 1", "axis Horizontal 0", "key Escape");
		Assert.False (Shown ("OptionsMenu"));
		Assert.Equal (90, PlayerPrefs.GetInt ("sfxVolume", 0));
		// The lowered 80 reached the GameManager, but Escape left the saved value at 90.
		Assert.Equal (80, Get<GameManager> ("GameManager").sfxVolume);
	}

	[Fact]
	public void KeyOptionsClampAtZeroAndHundredAndWrapAround ()
	{
		Start ("LevelKeys", "wait 2", "click PauseButton", "click SettingsButton", "wait 1");
		Run ("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 1");
		// Right at 100 stays at 100.
		Assert.Equal ("100", Text ("MusicValue"));
		for (int i = 0; i < 11; i++) {
			Run ("axis Horizontal -1", "wait 1", "axis Horizontal 0", "wait 1");
		}
		// Eleven presses of 10 from 100 would reach -10, but the value stops at 0.
		Assert.Equal ("0", Text ("MusicValue"));
		Assert.Equal (0, Get<AudioHandler> ("AudioHandler").musicSource.volume);
		// up from music wraps to back, down from back wraps to music
		Run ("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 1");
		Assert.NotEqual (Color.white, Get<UnityEngine.UI.Text> ("BackText").color);
		Run ("axis Vertical -1", "wait 1", "axis Vertical 0", "wait 1");
		Assert.NotEqual (Color.white, Get<UnityEngine.UI.Text> ("MusicText").color);
	}

	[Fact]
	public void ButtonOptionsToggleVolumesAndSaveOnBackAndEscape ()
	{
		Start ("Level", "wait 2", "click PauseButton", "click SettingsButton", "wait 1", "click MusicOnButton", "click SoundOnButton");
		AudioHandler audio = Get<AudioHandler> ("AudioHandler");
		// The On buttons turn a volume off, and each swaps for its Off button.
		Assert.Equal (0, audio.musicSource.volume);
		Assert.Equal (0, audio.sfxVolume);
		Assert.True (Shown ("MusicOffButton") && Shown ("SoundOffButton"));
		Assert.False (Shown ("MusicOnButton") || Shown ("SoundOnButton"));
		Run ("click BackButton");
		Assert.True (Shown ("PauseMenu"));
		Assert.Equal (0, PlayerPrefs.GetInt ("musicVolume", 100));
		Run ("click SettingsButton", "click MusicOffButton", "click SoundOffButton");
		// Turning music back on gives 0.4 and sound 0.5, not the values held before.
		Assert.Equal (0.4f, audio.musicSource.volume);
		Assert.Equal (0.5f, audio.sfxVolume);
		Run ("key Escape");
		Assert.False (Shown ("OptionsMenu"));
		// Here Escape saves too, unlike the key options.
		Assert.Equal (50, PlayerPrefs.GetInt ("sfxVolume", 0));
	}

	[Fact]
	public void TutorialSignPausesOnItsPageUntilJump ()
	{
		Start ("Level", "wait 1");
		Place ("Player", 40, 0.5f);
		Run ("wait 2", "click PauseButton");
		Assert.True (GameManager.paused);
		// Reaching the sign at x 40 pauses on its second page, and the pause button shows no pause
		// menu while it is open.
		Assert.True (Shown ("TutorialPage2"));
		Assert.False (Shown ("TutorialPage1"));
		Assert.False (Shown ("PauseMenu"));
		Run ("down Jump", "wait 5");
		Assert.False (GameManager.paused);
		Assert.False (Shown ("TutorialMenu"));
		// The jump that closes the sign does not lift the player: y stays 0.5 to three decimals.
		Assert.Equal (0.5f, Position ("Player").y, 3);
		Run ("click PauseButton");
		Assert.True (Shown ("PauseMenu"));
	}

	[Fact]
	public void RunInFadesThePlayerOutThenTheStageClearMenuRatesTheTime ()
	{
		Start ("Level", "axis Horizontal 1", "wait 30", "axis Horizontal 0", "send Player RunIn", "wait 30");
		Assert.False (player.inControl);
		// Thirty frames after RunIn the player is out of control and its alpha rounds to 0.5 at
		// one decimal.
		Assert.Equal (0.5f, Get<SpriteRenderer> ("Player").color.a, 1);
		Run ("wait 100");
		Assert.True (Shown ("StageClearMenu"));
		Assert.Equal ("1/5", Text ("StageTreasureText"));
		Assert.True (Shown ("Star1") && Shown ("Star2") && Shown ("Star3"));
		string time = Text ("ClockText");
		Run ("wait 30", "click PauseButton");
		// The clock stops once the stage is clear, and the pause button no longer pauses.
		Assert.Equal (time, Text ("ClockText"));
		Assert.False (GameManager.paused);
	}

	[Theory]
	[InlineData (894, 3)]
	[InlineData (906, 2)]
	[InlineData (1146, 1)]
	[InlineData (1446, 0)]
	public void StageClearGivesAStarForEachStarTimeWithin (int frames, int stars)
	{
		// Frames count from the first move: 894 are 14.9 s (three stars), 906 are 15.1 s (two),
		// 1146 are 19.1 s (one), 1446 are 24.1 s (none), so each star time lies between
		// neighbouring cases.
		Start ("Level", "down Attack", "wait " + frames);
		// Called directly, so the menu rates the clock as it stands rather than after a run to the
		// level's end.
		Get<LevelManager> ("LevelManager").ActivateStageClearMenu ();
		Assert.Equal (stars, (Shown ("Star1") ? 1 : 0) + (Shown ("Star2") ? 1 : 0) + (Shown ("Star3") ? 1 : 0));
	}
}
