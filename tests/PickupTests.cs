/*
 * Drives the Level scene with scripted input and waits, then checks each pickup by what it leaves
 * behind: the treasure count, its sound and text, the power flags and when they end, the eye
 * layer's renderer and collider, and the power icons. Each test starts the scene itself, so
 * nothing carries over between tests except through the steps it runs.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Treasures, powerups and the power icons.
/// </summary>
public class PickupTests : GameTest
{
	[Fact]
	public void TreasureCountsPlaysItsSoundAndDisappears ()
	{
		// Walking right for 30 steps collects the first treasure, so the sound log and the "1/5"
		// text both reflect a single pickup.
		Start ("Level", "axis Horizontal 1", "wait 30");
		Assert.False (Shown ("Treasure1"));
		Assert.Equal ("17:treasure 1", Sounds ());
		Assert.Equal (1, Get<LevelManager> ("LevelManager").treasures);
		Assert.Equal ("1/5", Text ("TreasureText"));
		Assert.True (Shown ("PickupGfx(Clone)"));
		// the other treasure bobs, glimmers within 2 s, and SetIdle ends the glimmer
		float y = Position ("Treasure2").y;
		Run ("axis Horizontal 0", "wait 120");
		Assert.NotEqual (y, Position ("Treasure2").y);
		Assert.True (Get<Animator> ("Treasure2").GetBool ("glimmer"));
		Run ("send Treasure2 SetIdle");
		Assert.False (Get<Animator> ("Treasure2").GetBool ("glimmer"));
	}

	[Fact]
	public void PowerupsGiveTheirPowerForEightSeconds ()
	{
		Start ("Level", "wait 1");
		Place ("Player", 13, 0.5f);
		Run ("wait 1", "down Jump");
		Assert.True (player.boots);
		// Jumping with the boots is expected to give an upward speed of 20 + 8 - 1, that is 27,
		// one step after the press.
		Assert.Equal (20 + 8 - 1, player.velocity.y, 3);
		// at the bobbing feather's height, so that he touches it wherever it is
		Place ("Player", 10, Position ("Feather").y);
		Run ("wait 1", "wait 60");
		Assert.True (player.feather);
		Assert.Equal (-5, player.velocity.y, 3);
		Place ("Player", 86, 0.5f);
		Run ("wait 1", "wait 60");
		Assert.True (player.bean);
		// With the bean he stands at y 3.5 with the sprite flipped vertically, instead of at the
		// floor height of 0.5 used elsewhere.
		Assert.Equal (3.5f, Position ("Player").y, 3);
		Assert.True (Get<SpriteRenderer> ("Player").flipY);
		// Split counts occurrences: three pickups give four pieces, so Length - 1 is 3.
		Assert.Equal (3, Sounds ().Split ("9:powerPickup").Length - 1);
		// While the feather power is held, the Feather pickup stays dimmed to alpha 0.3. Once the
		// powers run out it returns to 1 and can be taken again.
		Assert.Equal (0.3f, Get<SpriteRenderer> ("Feather").color.a);
		Run ("wait 420");
		Assert.False (player.boots || player.feather || player.bean);
		Assert.Equal (1, Get<SpriteRenderer> ("Feather").color.a);
		Place ("Player", 10, 0.5f);
		Run ("wait 1");
		Assert.True (player.feather);
	}

	[Fact]
	public void EyeShowsTheHiddenLayerAndMakesItSolidForEightSeconds ()
	{
		Start ("Level", "wait 1");
		Place ("Player", 34, 0.5f);
		Run ("wait 1");
		Assert.True (Get<TilemapRenderer> ("EyeTileLayer").enabled);
		Place ("Player", 37.5f, 1.5f);
		// Move is called directly, without a frame. The 2.25 result shows the now solid hidden
		// layer stopping a 2-unit rise from 1.5 after only 0.75.
		Get<Controller2D> ("Player").Move (new Vector3 (0, 2, 0));
		Assert.Equal (2.25f, Position ("Player").y, 3);
		Run ("wait 480");
		Assert.False (Get<TilemapRenderer> ("EyeTileLayer").enabled);
		Assert.False (Get<TilemapCollider2D> ("EyeTileLayer").enabled);
	}

	[Fact]
	public void PowerIconsTakePositionsBlinkAndMoveUpWhenTheFirstEnds ()
	{
		Start ("Level", "wait 1");
		Place ("Player", 10, 0.5f);
		// The feather is taken first and the boots 31 steps later, so the feather holds the first
		// slot at -285 and the boots the next one at -250.
		Run ("wait 30");
		Place ("Player", 13, 0.5f);
		Run ("wait 1");
		RectTransform feather = Get<RectTransform> ("FeatherIcon");
		RectTransform boots = Get<RectTransform> ("BootsIcon");
		Assert.Equal (-285, feather.anchoredPosition.x);
		Assert.Equal (-250, boots.anchoredPosition.x);
		Assert.Equal (1, Get<Image> ("FeatherIcon").color.a);
		// blinking in the last 4 s
		Run ("wait 240");
		// Blinking alternates the alpha, so a single read could miss the dim phase. Sampling eight
		// single steps and OR-ing the results catches it.
		bool dimmed = false;
		for (int i = 0; i < 8; i++) {
			Run ("wait 1");
			dimmed |= Get<Image> ("FeatherIcon").color.a == 0.2f;
		}
		Assert.True (dimmed);
		// By now the feather has run out and its icon alpha is 0, and the boots icon has moved up
		// into the -285 slot. The boots end about 30 steps later, matching their later pickup.
		Run ("wait 210");
		Assert.Equal (0, Get<Image> ("FeatherIcon").color.a);
		Assert.Equal (-285, boots.anchoredPosition.x);
		Run ("wait 30");
		Assert.Equal (0, Get<Image> ("BootsIcon").color.a);
	}
}
