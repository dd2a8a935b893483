/*
 * Checks bonus pickups, the four held bonus effects and the super meteor by driving the running
 * scene. Each test either lets the meteor manager run from the Go tap, or starts a quiet round and
 * places bonuses, meteors and the super meteor itself with Drop, Release and DropSuperMeteor. It
 * then waits whole frames, at sixty a second, before reading positions, animator flags, the score
 * and the screen labels. A taken bonus shows as a flag on the PlayerBonus animator, and tapping
 * the ship uses it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests : Scene
{
	static PlayerScript Player { get { return Script<PlayerScript>("Player"); } }

	static Animator PlayerBonus { get { return Script<Animator>("PlayerBonus"); } }

	/// <summary>Drops a bonus as the meteor manager does.</summary>
	static GameObject Drop(BonusScript.BonusType type, float x, float y)
	{
		// Cloning the manager's bonus prefab gives the clone the name Bonus(Clone), the same name
		// a dropped bonus gets.
		GameObject bonus = (GameObject)Object.Instantiate(Script<MeteorManagerScript>("MeteorManager").bonus, new Vector3(x, y, 0), Quaternion.identity);
		bonus.GetComponent<BonusScript>().SetType(type);
		// Filled in as the manager's drop would, before the next frame gives the clone its first
		// update.
		bonus.GetComponent<BonusScript>().gameManager = Find("GameManager");
		return bonus;
	}

	[Fact]
	public void ABonusAppearsAfterThreeSecondsAboveTheTopFallsShowingItsTypeAndGoesBelowTheScreen()
	{
		Run("tap GoButton");
		// Parking the ship far below the screen keeps the freely released meteors from hitting it.
		Find("Player").transform.position = new Vector3(0, -30, 0);
		// 176 frames is just under three seconds, so no bonus exists yet; four more frames pass
		// the three-second mark.
		Run("wait 176");
		Assert.Null(Find("Bonus(Clone)"));
		Run("wait 4");
		// Stops further releases, so Find keeps returning this one bonus clone.
		Script<MeteorManagerScript>("MeteorManager").isRestart = true;
		GameObject bonus = Find("Bonus(Clone)");
		float y = bonus.transform.position.y;
		Assert.InRange(y, 5.9f, 6f);
		Run("wait 60");
		// One second of falling covers exactly one unit, to two decimals.
		Assert.Equal(y - 1, bonus.transform.position.y, 2);
		// Exactly one of the four type flags is set on the bonus animator.
		Assert.Single(new[] { "Bomb", "2c", "Shield", "Time" }, bonus.GetComponent<Animator>().GetBool);
		// Just above -5, so two frames carry it past the bottom edge, where it is removed.
		bonus.transform.position = new Vector3(bonus.transform.position.x, -4.99f, 0);
		Run("wait 2");
		Assert.Null(Find("Bonus(Clone)"));
	}

	[Fact]
	public void TheShipTakesABonusOnlyWhileItHoldsNone()
	{
		StartQuietRound();
		Vector3 ship = At("Player");
		// Half a unit above the ship, so the two frames that follow are enough for it to be taken.
		Drop(BonusScript.BonusType.TimeSlow, ship.x, ship.y + 0.5f);
		Run("wait 2");
		Assert.Null(Find("Bonus(Clone)"));
		Assert.True(PlayerBonus.GetBool("TimeSlow"));
		GameObject second = Drop(BonusScript.BonusType.Shield, ship.x, ship.y + 0.5f);
		Run("wait 30");
		// The ship already holds time slow, so the shield falls on through it: after 30 frames it
		// is level with the ship to one decimal.
		Assert.Equal(ship.y, second.transform.position.y, 1);
		Assert.False(PlayerBonus.GetBool("Shield"));
	}

	[Fact]
	public void TheBombDestroysEveryMeteorForThirtyPointsEach()
	{
		StartQuietRound();
		// One running meteor gives the bomb something to stop.
		MeteorScript falling = Release(4, 2, 0, -1);
		Player.SetBonusType(BonusScript.BonusType.DestroyAllObject);
		Run("tap Player");
		Assert.False(PlayerBonus.GetBool("Bomb"));
		// The award is 30 for every pooled Meteor clone, running or not.
		Assert.Equal(30 * All("Meteor(Clone)").Length, Score);
		Run("wait 31");
		// Its run flag is cleared within the next half second.
		Assert.False(falling.GetSetIsRun);
		int score = Score;
		// With nothing held, tapping again changes nothing.
		Run("tap Player");
		Assert.Equal(score, Score);
	}

	[Fact]
	public void DoublePointsDoublesEachScoreWithABubbleForFiveSeconds()
	{
		StartQuietRound();
		Player.SetBonusType(BonusScript.BonusType.DoublePoints);
		Run("tap Player");
		// Starting at -4.2 and falling at 5 units a second, it passes the bottom within the 16
		// frames waited below.
		MeteorScript meteor = Release(4, -4.2f, 0, -5);
		Run("wait 6");
		GameObject bubble = meteor.transform.FindChild("DoublePointsBubble").gameObject;
		Assert.True(bubble.renderer.enabled);
		// After six frames the bubble shows but is still below full scale.
		Assert.True(bubble.transform.localScale.x < 1);
		Run("wait 10");
		// Doubled from 10, with one Points clone for each of plus10 and x2.
		Assert.Equal(20, Score);
		Assert.Equal(new[] { "plus10", "x2" }, All("Points(Clone)").Select(points => new[] { "plus10", "x2" }.Single(points.GetComponent<Animator>().GetBool)).OrderBy(type => type));
		// 6 + 10 + 290 = 306 frames after the tap, past the five seconds, so this meteor raises 20
		// by a plain 10.
		Run("wait 290");
		Release(4, -4.5f, 0, -5);
		Run("wait 8");
		Assert.Equal(30, Score);
	}

	[Fact]
	public void DoublePointsEndingDuringTimeSlowEndsForTheFallingMeteorsToo()
	{
		StartQuietRound();
		Player.SetBonusType(BonusScript.BonusType.DoublePoints);
		Run("tap Player");
		Player.SetBonusType(BonusScript.BonusType.TimeSlow);
		// Double points starts at frame 0 and time slow at frame 120. The meteor is released at
		// frame 270, so double points runs out at frame 300 while it falls, and time slow still
		// lasts.
		Run("wait 120", "tap Player", "wait 150");
		MeteorScript meteor = Release(4, -4.2f, 0, -4);
		Run("wait 36");
		Assert.False(meteor.transform.FindChild("DoublePointsBubble").gameObject.renderer.enabled);
		Assert.True(meteor.transform.FindChild("TimeSlowBubble").gameObject.renderer.enabled);
		Run("wait 30");
		Assert.Equal(10, Score);
	}

	[Fact]
	public void TimeSlowQuartersTheMeteorsSpeedWithABubbleForFiveSeconds()
	{
		StartQuietRound();
		Player.SetBonusType(BonusScript.BonusType.TimeSlow);
		Run("tap Player");
		// At a quarter of -4 it falls one unit a second, checked below over 60 frames.
		MeteorScript meteor = Release(4, 3, 0, -4);
		Run("wait 2");
		float y = meteor.transform.position.y;
		Run("wait 60");
		Assert.Equal(y - 1, meteor.transform.position.y, 2);
		Assert.True(meteor.transform.FindChild("TimeSlowBubble").gameObject.renderer.enabled);
		// By 2 + 60 + 240 = 302 frames the slow has ended, so full speed covers one unit in 15
		// frames.
		Run("wait 240");
		y = meteor.transform.position.y;
		Run("wait 15");
		Assert.Equal(y - 1, meteor.transform.position.y, 2);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AHeldShieldTakesOneHitAndTappingTheShipDropsIt(bool tapped)
	{
		StartQuietRound();
		Player.SetBonusType(BonusScript.BonusType.Shield);
		// A tap drops the shield unused. Otherwise the shield takes one hit, which scores 30 and
		// stops that meteor.
		if (tapped)
		{
			Run("tap Player");
			Assert.False(PlayerBonus.GetBool("Shield"));
		}
		else
		{
			MeteorScript meteor = Hit();
			Assert.Equal(30, Score);
			Assert.False(meteor.GetSetIsRun);
			Assert.Equal("Score: 30", Screen);
		}
		// Either way, the next hit ends the round.
		Hit();
		Assert.StartsWith("GameOver", Screen);
	}

	[Fact]
	public void SevenSecondsInTheDangerWordShowsAndTheSuperMeteorFallsThenWaitsAndFallsAgain()
	{
		Run("tap GoButton");
		Find("Player").transform.position = new Vector3(0, -30, 0);
		// At 410 frames, under seven seconds, the super meteor still waits at height 10 with no
		// warning shown.
		Run("wait 410");
		Assert.Null(Find("DangerWord(Clone)"));
		GameObject superMeteor = Find("SuperMeteor(Clone)");
		Assert.Equal(10f, superMeteor.transform.position.y);
		Run("wait 15");
		Assert.NotNull(Find("DangerWord(Clone)"));
		Assert.InRange(superMeteor.transform.position.y, 5f, 6f);
		Run("wait 60");
		Assert.Null(Find("DangerWord(Clone)"));
		// It is back at 10 after 200 frames and still there 380 frames later, then falls again
		// within 30 more.
		Run("wait 200");
		Assert.Equal(10f, superMeteor.transform.position.y);
		Run("wait 380");
		Assert.Equal(10f, superMeteor.transform.position.y);
		Run("wait 30");
		Assert.InRange(superMeteor.transform.position.y, 4f, 6f);
	}

	/// <summary>Sets the super meteor falling from a point, as the meteor manager does.</summary>
	static void DropSuperMeteor(float x, float y)
	{
		GameObject superMeteor = Find("SuperMeteor(Clone)");
		superMeteor.transform.position = new Vector3(x, y, 0);
		superMeteor.GetComponent<SuperMeteorScript>().GetSetIsActive = true;
	}

	[Fact]
	public void TheSuperMeteorDestroysAMeteorInItsReachForThirtyPoints()
	{
		StartQuietRound();
		MeteorScript meteor = Release(4, 0, 0, 0);
		DropSuperMeteor(4, 6);
		// A still meteor two units lower is not reached within 60 frames but is reached within 75.
		Run("wait 60");
		Assert.Equal(0, Score);
		Run("wait 15");
		Assert.Equal(30, Score);
		Assert.True(meteor.GetComponent<Animator>().GetBool("destroyAnim"));
	}

	[Fact]
	public void TheSuperMeteorTouchingTheShipEndsTheRound()
	{
		StartQuietRound();
		Vector3 ship = At("Player");
		DropSuperMeteor(ship.x, ship.y + 3);
		Run("wait 60");
		Assert.StartsWith("GameOver", Screen);
		Assert.False(Shown("Player"));
	}
}
