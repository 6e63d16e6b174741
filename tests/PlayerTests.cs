/*
 * Plays the Level scene with scripted axis and button input and checks the player's velocity,
 * position, animator flags, sounds and spawned effects. The final test calls Controller2D.Move
 * directly and checks where it stops and which side it reports. Each test starts the scene itself.
 * The death test also expects the level to restart with a new Player object.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The player: running, jumping, the dagger, hits and death, and the controller they move by.
/// </summary>
public class PlayerTests : GameTest
{
	/// <summary>
	/// Fetched on every access rather than cached, so they keep pointing at the live Player after a
	/// restart replaces it.
	/// </summary>
	Animator animator { get { return Get<Animator> ("Player"); } }
	SpriteRenderer sprite { get { return Get<SpriteRenderer> ("Player"); } }

	[Fact]
	public void RunsJumpsDoubleJumpsAndLands ()
	{
		Start ("Level", "axis Horizontal -1", "wait 20");
		Assert.Equal (-10, player.velocity.x, 3);
		Assert.True (sprite.flipX);
		Run ("axis Horizontal 0", "wait 30", "down Jump", "wait 10");
		Assert.Contains ("0:jump", Sounds ());
		Assert.NotNull (Find ("JumpPuff(Clone)"));
		Run ("down Jump");
		Assert.Contains ("1:doubleJump", Sounds ());
		Assert.True (animator.GetBool ("doubleJump"));
		// The third press follows CancelFlip, which clears doubleJump, and no sound is expected
		// for it.
		Run ("send Player CancelFlip", "down Jump");
		Assert.False (animator.GetBool ("doubleJump"));
		Assert.Equal ("", Sounds ());
		Run ("wait 90");
		Assert.Equal ("4:land 1", Sounds ());
		Assert.NotNull (Find ("LandingPuff(Clone)"));
	}

	[Fact]
	public void LettingGoOfJumpEarlyCutsTheRise ()
	{
		Start ("Level", "wait 1", "down Jump", "wait 3", "up Jump");
		// Releasing Jump after three steps is expected to leave a speed of 10 - 1, that is 9. With
		// the bean the same cut gives -9, because his up direction is reversed.
		Assert.Equal (10 - 1, player.velocity.y, 3);
		// upside down with the bean, the cut goes the other way
		Place ("Player", 86, 0.5f);
		Run ("wait 60", "down Jump", "wait 3", "up Jump");
		Assert.Equal (-(10 - 1), player.velocity.y, 3);
	}

	[Fact]
	public void HangsOnAWallSlidesAndSpringsAway ()
	{
		Start ("Level", "wait 1");
		Place ("Player", -11.6f, 0.5f);
		// Holding left into the wall at -11.6 while airborne makes him hang there and slide at a
		// fixed -5.
		Run ("axis Horizontal -1", "down Jump", "wait 40");
		Assert.True (animator.GetBool ("hanging"));
		Assert.Equal (-11.6f, Position ("Player").x, 2);
		Assert.Equal (-5, player.velocity.y, 3);
		// Jumping with no horizontal input springs him off the wall, rightward past -11.
		Run ("axis Horizontal 0", "down Jump", "wait 5");
		Assert.False (animator.GetBool ("hanging"));
		Assert.True (Position ("Player").x > -11);
	}

	[Fact]
	public void WallsStopHimAndALedgeEdgeSetsBalancing ()
	{
		Start ("Level", "axis Horizontal -1", "wait 70", "axis Horizontal 0", "wait 20");
		// Walking left stops at -6.6, the ledge's right face. The controller table below gives the
		// same x for its left stop.
		Assert.Equal (-6.6f, Position ("Player").x, 2);
		// facing right with only the back (left) edge on the ledge
		Place ("Player", -6.8f, 1.5f);
		sprite.flipX = false;
		Run ("wait 2");
		Assert.True (animator.GetBool ("grounded"));
		Assert.True (animator.GetBool ("balancing"));
		// At -7.5 both edges are on the ledge, so balancing clears.
		Place ("Player", -7.5f, 1.5f);
		Run ("wait 1");
		Assert.False (animator.GetBool ("balancing"));
	}

	[Fact]
	public void AttackThrowsTheDaggerThenTeleportsToIt ()
	{
		Start ("Level", "wait 1", "down Attack", "wait 5");
		Dagger dagger = Get<Dagger> ("Dagger(Clone)");
		Assert.True (dagger.active);
		Assert.Equal ("2:throwSide 1", Sounds ());
		float daggerX = Position ("Dagger(Clone)").x;
		Assert.True (daggerX > 2);
		Run ("down Attack");
		// The second Attack moves him to the dagger's x in the same step, before the camera has
		// caught up.
		Assert.Equal (daggerX, Position ("Player").x, 3);
		Assert.Equal ("3:teleport 1", Sounds ());
		Assert.Equal ("GUI/Text Shader", sprite.material.shader.name);
		Assert.NotEqual (Position ("Player").x, Position ("Main Camera").x);
		Assert.False (dagger.active);
		Assert.NotNull (Find ("Puff(Clone)"));
		// A new throw is possible 30 steps later. A dagger that is left alone deactivates and
		// hides on its own within another 30 steps.
		Run ("wait 30", "down Attack");
		Assert.True (dagger.active);
		Run ("wait 30");
		Assert.False (dagger.active);
		Assert.False (Get<SpriteRenderer> ("Dagger(Clone)").enabled);
	}

	[Fact]
	public void DaggerHidesAtAWallAndTheTeleportPushesOutOfIt ()
	{
		Start ("Level", "wait 1");
		Place ("Player", -5, 0.5f);
		sprite.flipX = true;
		Run ("down Attack", "wait 4");
		Assert.False (Get<Dagger> ("Dagger(Clone)").active);
		// Thrown left from -5 into the wall, the dagger stops inactive at -7. Teleporting there
		// would leave him inside the wall, so he is pushed out to -6.6, the wall's contact point.
		Assert.Equal (-7, Position ("Dagger(Clone)").x, 3);
		Run ("down Attack");
		Assert.Equal (-6.6f, Position ("Player").x, 3);
	}

	[Fact]
	public void TouchingAnEnemyKillsAndTheLevelRestarts ()
	{
		Start ("Level", "wait 1");
		// Kept to compare with the Player found after the restart, which is expected to be a
		// different object.
		Player first = player;
		Place ("Player", Position ("Undead").x, 0.5f);
		Run ("wait 1");
		Assert.False (player.alive);
		Assert.Equal (0, sprite.color.a);
		Assert.Equal ("heartEmpty", Get<UnityEngine.UI.Image> ("Heart1").sprite.name);
		Assert.NotNull (Find ("DeathGfx(Clone)"));
		Assert.Contains ("5:die", Sounds ());
		// Pausing is blocked while he is dead.
		Assert.False (Get<LevelManager> ("LevelManager").canPause);
		Run ("wait 1");
		Assert.NotEqual (Position ("Player").x, Position ("Main Camera").x);
		float deathY = Position ("DeathGfx(Clone)").y;
		Run ("wait 30");
		// The death effect is expected to fall after it spawns.
		Assert.True (Position ("DeathGfx(Clone)").y < deathY);
		Run ("wait 30");
		Assert.NotSame (first, player);
		Assert.True (player.alive);
	}

	[Fact]
	public void EasyModeHasThreeHeartsAHitMakesHimImmuneAndTheShieldBlocksHits ()
	{
		// Easy mode is set before Start so that the scene is built with three hearts.
		GameManager.easyMode = true;
		Start ("Level", "wait 1");
		// Two hits arrive back to back. Only the first empties a heart (Heart3), because the
		// second lands during his immunity, and Heart2 stays full.
		player.TakeHit ();
		player.TakeHit ();
		Assert.Equal ("heartEmpty", Get<UnityEngine.UI.Image> ("Heart3").sprite.name);
		Assert.Equal ("heartFull", Get<UnityEngine.UI.Image> ("Heart2").sprite.name);
		Run ("wait 3");
		// The sprite flickers while he is immune: it is invisible 3 steps after the hit and
		// visible again 60 steps later.
		Assert.Equal (0, sprite.color.a);
		Run ("wait 60");
		Assert.Equal (1, sprite.color.a);
		player.shieldPower = true;
		// With shieldPower set, a hit leaves Heart2 full, and the Shield effect shows one step
		// later.
		player.TakeHit ();
		Assert.Equal ("heartFull", Get<UnityEngine.UI.Image> ("Heart2").sprite.name);
		Run ("wait 1");
		Assert.True (Get<SpriteRenderer> ("Shield(Clone)").enabled);
	}

	[Fact]
	public void ControllerStopsAtEachSideAndHoldsOnlyFromAboveOnOneWayPlatforms ()
	{
		Start ("Level", "wait 1");
		Controller2D controller = Get<Controller2D> ("Player");
		// left and right of the ledge, onto it, under the crawler's ceiling, then the one-way platform
		(float x, float y, float dx, float dy, float endX, float endY, string side)[] moves = {
			(-5, 0.5f, -3, 0, -6.6f, 0.5f, "left"),
			(-10, 0.5f, 2, 0, -9.4f, 0.5f, "right"),
			(-8, 2, 0, -2, -8, 1.5f, "below"),
			(72, 3, 0, 2, 72, 3.5f, "above"),
			(-3, 4, 0, -2, -3, 3.5f, "below"),
			(-3, 1.5f, 0, 3, -3, 4.5f, ""),
			(-3, 2.9f, 0, -1, -3, 1.9f, ""),
		};
		// Each row places the player, calls Move once, then checks the end point and the reported
		// side. For example, the first row starts at -5, asks for -3 and stops at -6.6 against the
		// ledge, reporting left. On the one-way platform, coming down from 4 stops at 3.5. Rising
		// 3 from 1.5 passes through to 4.5, and falling 1 from 2.9 ends at 1.9, both with no side
		// reported.
		foreach ((float x, float y, float dx, float dy, float endX, float endY, string side) in moves) {
			Place ("Player", x, y);
			controller.Move (new Vector3 (dx, dy, 0));
			Assert.Equal (endX, Position ("Player").x, 3);
			Assert.Equal (endY, Position ("Player").y, 3);
			Controller2D.CollisionInfo hits = controller.collisions;
			// Flags are read in the order left, right, below, above, so only the first one set is
			// compared. horizontalCollision must be true exactly for the left and right rows.
			Assert.Equal (side, hits.left ? "left" : hits.right ? "right" : hits.below ? "below" : hits.above ? "above" : "");
			Assert.Equal (side == "left" || side == "right", controller.horizontalCollision);
		}
	}
}
