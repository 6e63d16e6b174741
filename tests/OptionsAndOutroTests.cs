/*
 * Checks the Options and Outro scenes and that volumes saved to PlayerPrefs carry over to a later
 * run. Most tests drive a host in this process. The saved-settings test starts the example twice
 * as a separate dotnet process in one temporary folder, since PlayerPrefs keeps its text file in
 * the working directory, and gives each run its commands on standard input.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The main menu's options screen, settings kept between runs, and the outro.
/// </summary>
public class OptionsAndOutroTests : GameTest
{
	[Fact]
	public void OptionsShowTheSavedStateToggleSaveOnBackAndOpenLinksWhileActive ()
	{
		// Saved before the scene starts, so the options open with music shown as off.
		PlayerPrefs.SetInt ("musicVolume", 0);
		Start ("Options", "wait 1");
		Assert.True (Shown ("MusicOffButton") && Shown ("SoundOnButton"));
		Run ("click MusicOffButton", "click SoundOnButton", "click WebsiteButton", "click TwitterButton");
		Assert.Equal (0.4f, Get<AudioHandler> ("AudioHandler").musicSource.volume);
		Assert.Equal (0, Get<AudioHandler> ("AudioHandler").sfxVolume);
		Assert.Equal (2, Application.opened.Count);
		Run ("click BackButton", "click WebsiteButton", "wait 1");
		// Once Back is clicked, the website button opens nothing more.
		Assert.Equal (2, Application.opened.Count);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		// Music turned back on at 0.4 is saved as 40.
		Assert.Equal (40, PlayerPrefs.GetInt ("musicVolume", 100));
		// Escape returns without saving; Controls opens the controls screen
		Start ("Options", "wait 1", "click MusicOnButton", "key Escape");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		Assert.Equal (40, PlayerPrefs.GetInt ("musicVolume", 100));
		Start ("Options", "wait 1", "click ControlsButton", "wait 1");
		Assert.Equal ("Controls", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void SavedVolumesAreReadOnTheNextRun ()
	{
		string folder = Directory.CreateTempSubdirectory ().FullName;
		RunExample (folder, "Options", "wait 1\nclick SoundOnButton\nclick BackButton\nwait 1\n");
		// The second run starts in the same folder and so reads the sound volume of 0 saved by the
		// first.
		string output = RunExample (folder, "LevelKeys", "wait 2\nclick PauseButton\nclick SettingsButton\nwait 1\nlook Value\n");
		Assert.Contains ("SoundValue (0.00, 0.00) \"0\"", output);
		Directory.Delete (folder, true);
	}

	static string RunExample (string folder, string scene, string input)
	{
		// Runs the assembly that holds Host, with the scene name as its argument.
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", typeof (Host).Assembly.Location + " " + scene) {
			WorkingDirectory = folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using Process process = Process.Start (start);
		process.StandardInput.Write (input);
		// Closing standard input ends the commands, so the run can finish; output is read to its
		// end before waiting so a full pipe cannot stall the child.
		process.StandardInput.Close ();
		string output = process.StandardOutput.ReadToEnd ();
		process.WaitForExit ();
		return output;
	}

	[Fact]
	public void OutroFadesInTypesFourMessagesSkipsOnJumpOrClickAndReturnsToTheMenu ()
	{
		Start ("Outro", "wait 100");
		// A hundred frames in, only 10 to 16 characters of the first message are typed.
		Assert.InRange (Text ("DialogText").Length, 10, 16);
		Run ("down Jump", "wait 4");
		// Jump finishes the message at once.
		Assert.Equal ("Finally, you reach the king's treasury and dig into the riches.", Text ("DialogText"));
		Run ("wait 100");
		Assert.StartsWith ("Finally", Text ("DialogText"));
		Run ("wait 40");
		Assert.StartsWith ("Pulling", Text ("DialogText"));
		Run ("click OutroButton", "wait 4", "click OutroButton", "wait 4");
		Assert.StartsWith ("C", Text ("DialogText"));
		Run ("click OutroButton", "wait 4", "click OutroButton", "wait 4", "click OutroButton", "wait 4");
		Assert.Equal ("Now try to complete all the challenges!", Text ("DialogText"));
		Run ("down Jump", "wait 58");
		// After the last message is skipped, 58 frames still leave the Outro loaded, and 4 more
		// bring the main menu with the music fading.
		Assert.Equal ("Outro", SceneManager.GetActiveScene ().name);
		Run ("wait 4");
		Assert.True (Get<AudioHandler> ("AudioHandler").fadeMusic);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void OutroTypesOnlyOnceTheFadeReachesExactlyZero ()
	{
		Start ("Outro", "wait 59");
		Fadeout fadeout = Get<Fadeout> ("Outro");
		Assert.True (fadeout.alpha > 0);
		Run ("wait 5");
		// At 64 frames the fade is exactly 0, and only then is the first character typed.
		Assert.Equal (0, fadeout.alpha);
		Assert.Equal ("F", Text ("DialogText"));
	}
}
