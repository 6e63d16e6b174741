/*
 * Runs the Level scene frame by frame through the host's commands and checks the enemies by what
 * the engine holds: where the undead stands and which way it faces, which way each wall crawler
 * moves, and where a thrown dagger lands after the portals. Each test moves the player with Place,
 * throws a dagger with a press of Attack, then reads positions, components, played sounds and
 * clone counts from the engine's object list.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The undead, the wall crawlers and the portals.
/// </summary>
public class EnemyTests : GameTest
{
	[Fact]
	public void UndeadTurnsAtLedgeAndWallAndADaggerKillsIt ()
	{
		Start ("Level", "wait 1");
		Run ("wait 120");
		// After 121 frames the undead faces flipped and stands left of 59.6, and 200 frames later
		// it faces back and stands right of 46.4, so it has turned twice between those bounds.
		Assert.True (Get<SpriteRenderer> ("Undead").flipX);
		Assert.True (Position ("Undead").x < 59.6f);
		Run ("wait 200");
		Assert.False (Get<SpriteRenderer> ("Undead").flipX);
		Assert.True (Position ("Undead").x > 46.4f);
		// thrown from the right
		Place ("Player", 58, 0.5f);
		Get<SpriteRenderer> ("Player").flipX = true;
		Run ("down Attack", "wait 30");
		Assert.Null (Find ("Undead"));
		Assert.Equal ("2:throwSide 1, 10:enemyDie 1", Sounds ());
		// The dagger clone stays in the object list after the hit, only its Dagger marked
		// inactive.
		Assert.False (Get<Dagger> ("Dagger(Clone)").active);
		Assert.Equal (2, FindAll ("Puff(Clone)"));
	}

	[Fact]
	public void CrawlersTurnAtFloorCeilingAndWallEndHitThePlayerAndStayWhenADaggerHits ()
	{
		// both climb first: one to the ceiling, the other to where its wall ends, then the floor
		Start ("Level", "wait 55");
		Assert.Equal (-1, Get<WallCrawler> ("WallCrawler").direction);
		Assert.Equal (-1, Get<WallCrawler> ("WallCrawler2").direction);
		Run ("wait 60");
		Assert.Equal (1, Get<WallCrawler> ("WallCrawler").direction);
		// Put at the crawler's height, facing left, so the thrown dagger flies straight at it.
		Place ("Player", 74, Position ("WallCrawler").y);
		Get<SpriteRenderer> ("Player").flipX = true;
		Run ("down Attack", "wait 10");
		Assert.False (Get<Dagger> ("Dagger(Clone)").active);
		// Precision 0 compares both values rounded to whole numbers, and 72.5 rounds to even 72,
		// so any x from 71.5 to 72.5 passes.
		Assert.Equal (72.5f, Position ("Puff(Clone)").x, 0);
		Assert.NotNull (Find ("WallCrawler"));
		Place ("Player", Position ("WallCrawler").x, Position ("WallCrawler").y);
		Run ("wait 1");
		// Standing on the crawler makes a new box overlap, so the next frame's collision enter
		// kills the player.
		Assert.False (player.alive);
	}

	[Fact]
	public void PortalsMoveTheDaggerToTheirPairAndRest ()
	{
		Start ("Level", "wait 1");
		Place ("Player", 17, 0.5f);
		Run ("down Attack", "wait 12");
		// Thrown at height 0.5, the dagger comes out of the paired portal at height 6, past x
		// 26.5.
		Assert.Equal (6, Position ("Dagger(Clone)").y);
		Assert.True (Position ("Dagger(Clone)").x > 26.5f);
		Assert.False (Get<PortalPurple> ("PurplePortalA").active || Get<PortalPurple> ("PurplePortalB").active);
		Run ("wait 30");
		// Both portals of a pair go inactive after use and are active again within 30 frames.
		Assert.True (Get<PortalPurple> ("PurplePortalA").active && Get<PortalPurple> ("PurplePortalB").active);
		// an orange portal sends it back the other way
		Place ("Player", 24, 0.5f);
		Run ("down Attack", "wait 12");
		Assert.Equal (3, Position ("Dagger(Clone)").y);
		Assert.True (Position ("Dagger(Clone)").x < 31.5f);
		Assert.True (Get<SpriteRenderer> ("Dagger(Clone)").flipX);
		Assert.False (Get<PortalOrange> ("OrangePortalA").active || Get<PortalOrange> ("OrangePortalB").active);
	}

	/// <summary>
	/// Counts every object with exactly that name, active or not, where the base's Find returns
	/// only the first.
	/// </summary>
	static int FindAll (string name)
	{
		int count = 0;
		foreach (GameObject obj in Engine.objects) {
			count += obj.name == name ? 1 : 0;
		}
		return count;
	}
}
