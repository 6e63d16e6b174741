/*
 * Checks scenery in the Level and MainMenu scenes: the torch glow's brightness, the invisible
 * platform-turn marker, and animators switched off by pause and back on by play. It also checks
 * effects that remove themselves and the title text's bob and glimmer timing.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Torches, portals, effects, platform-turn markers and the title text.
/// </summary>
public class SceneryTests : GameTest
{
	[Fact]
	public void SceneryAnimatesOnlyWhileUnpausedAndEffectsRemoveThemselves ()
	{
		Start ("Level", "wait 2");
		Assert.Equal (0.05f, Get<SpriteRenderer> ("TorchGlow(Clone)").color.a);
		Assert.Equal (0, Get<SpriteRenderer> ("PlatformTurn").color.a);
		Run ("down Jump", "wait 1", "click PauseButton", "wait 1");
		// Pausing turns off the animator of every object listed here, including a jump effect
		// spawned one step before, and Play turns them back on.
		string[] animated = { "Torch", "TorchGlow(Clone)", "PurplePortalA", "OrangePortalB", "JumpPuff(Clone)" };
		foreach (string name in animated) {
			Assert.False (Get<Animator> (name).enabled);
		}
		Run ("click PlayButton", "wait 1");
		foreach (string name in animated) {
			Assert.True (Get<Animator> (name).enabled);
		}
		Run ("send JumpPuff(Clone) RemoveObject", "wait 1");
		Assert.Null (Find ("JumpPuff(Clone)"));
	}

	[Fact]
	public void TorchGlowMadeBrighterBeforeItStarts ()
	{
		// MakeBrighter arrives before the glow's first update, and the brighter 0.15 alpha must
		// hold instead of the default 0.05.
		Start ("Level", "wait 1", "send TorchGlow(Clone) MakeBrighter", "wait 1");
		Assert.Equal (0.15f, Get<SpriteRenderer> ("TorchGlow(Clone)").color.a);
	}

	[Fact]
	public void TitleTextBobsAndGlimmersEveryTwoSeconds ()
	{
		// The glimmer turns on between steps 118 and 121. After EndGlimmer it comes back after the
		// same gap.
		Start ("MainMenu", "wait 118");
		Animator animator = Get<Animator> ("TitleText");
		Assert.False (animator.GetBool ("glimmer"));
		Assert.True (Position ("TitleText").y > 3.1f);
		Run ("wait 3");
		Assert.True (animator.GetBool ("glimmer"));
		Run ("send TitleText EndGlimmer", "wait 118");
		Assert.False (animator.GetBool ("glimmer"));
		Run ("wait 3");
		Assert.True (animator.GetBool ("glimmer"));
	}
}
