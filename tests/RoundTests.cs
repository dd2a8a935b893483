/*
 * Checks the round from Go to game over. It covers release from a pool of 40 meteors, steering and
 * the dash, scoring for passed and near-missed meteors, the saved best score, quitting and camera
 * tilt. Tests feed pointer, key, swipe and tilt commands, then read positions, animator flags,
 * screen labels and console output, turning frame counts into seconds at 60 frames a second.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Scene
{
	/// <summary>The ship's speed along x over the next frame, in units a second.</summary>
	static float SpeedX()
	{
		float x = At("Player").x;
		Run("wait 1");
		// One frame is a sixtieth of a second, so a 0.05 unit step reads as 3 units a second.
		return (At("Player").x - x) * 60;
	}

	static int Running { get { return All("Meteor(Clone)").Count(meteor => meteor.GetComponent<MeteorScript>().GetSetIsRun); } }

	[Fact]
	public void GoStartsARoundThatReleasesAMeteorASecondFromAPoolOfForty()
	{
		Run("tap GoButton");
		Assert.False(Shown("GameTitle") || Shown("GoButton") || Shown("HelpButton"));
		Assert.Equal("Score: 0", Screen);
		// The count stays 40 after releases, so meteors are reused from the pool, not cloned.
		Assert.Equal(40, All("Meteor(Clone)").Length);
		Run("wait 60");
		Assert.Equal(1, Running);
		MeteorScript meteor = All("Meteor(Clone)").Select(one => one.GetComponent<MeteorScript>()).Single(one => one.GetSetIsRun);
		Assert.InRange(meteor.GetSetSpeed.y, -5f, -1f);
		// 121 frames after Go, a second meteor has been released.
		Run("wait 61");
		Assert.Equal(2, Running);
		Assert.Equal(40, All("Meteor(Clone)").Length);
	}

	[Fact]
	public void HoldingThePointerSteersTheShipTowardItAtMostThreeUnitsASecond()
	{
		StartQuietRound();
		float x = At("Player").x;
		Run("hold 5 -2.5 90");
		// Over the 90-frame hold and the release frame, the ship covers at least 3.5 units and no
		// more than 3 a second allows in 91 frames, about 4.55.
		Assert.InRange(At("Player").x - x, 3.5f, 3f * 91 / 60);
		float y = At("Player").y;
		Run("key UpArrow 30");
		Assert.True(At("Player").y > y + 0.5f);
	}

	[Theory]
	[InlineData(-2f, 2f, "Right_Up", true)]
	[InlineData(0f, 3f, "Up", false)]
	public void TheDirectionPicksTheShipsAndEnginesFlagsBySector(float dx, float dy, string flag, bool rightEngine)
	{
		StartQuietRound();
		Vector3 ship = At("Player");
		Press(ship.x + dx, ship.y + dy);
		Animator anim = Script<Animator>("Player");
		// Exactly one of the six direction flags is set. For (-2, 2), up and to the left, that
		// flag is Right_Up, and the right engine starts too.
		Assert.Equal(new[] { flag }, new[] { "Up", "Left", "Right", "Left_Up", "Right_Up", "Down" }.Where(anim.GetBool));
		Assert.True(Script<Animator>("DownEngine1").GetBool("Start"));
		Assert.False(Script<Animator>("LeftEngine").GetBool("Start"));
		Assert.Equal(rightEngine, Script<Animator>("RightEngine").GetBool("Start"));
	}

	[Fact]
	public void ASwipeAwayFromTheShipDashesWithFadingAfterimages()
	{
		StartQuietRound();
		Vector3 ship = At("Player");
		Run($"swipe {ship.x + 0.5f} {ship.y} {ship.x + 3.5f} {ship.y} 3", "wait 1");
		// Above the 3 a second steering cap, so this speed can only come from the dash.
		Assert.InRange(SpeedX(), 3.5f, 7f);
		Assert.True(Shown("NewBlue") && Shown("NewGreen") && Shown("NewPurlp"));
		float alpha = Find("NewGreen").renderer.material.color.a;
		Run("wait 10");
		Assert.True(Find("NewGreen").renderer.material.color.a < alpha);
		Run("wait 60");
		Assert.False(Shown("NewBlue") || Shown("NewGreen") || Shown("NewPurlp"));
	}

	[Fact]
	public void ASlowReleaseGivesNoDash()
	{
		StartQuietRound();
		Vector3 ship = At("Player");
		Run($"hold {ship.x + 3} {ship.y} 30", "wait 1");
		// The 0.001 allows for float rounding at the 3 a second cap.
		Assert.True(SpeedX() <= 3.001f);
		Assert.False(Shown("NewBlue"));
	}

	[Fact]
	public void AMeteorLeavingTheBottomScoresTenOnceAndFallsAgainFromThePool()
	{
		StartQuietRound();
		// Half a unit above the bottom at 5 a second, it leaves within 8 frames.
		MeteorScript meteor = Release(5, -4.5f, 0, -5);
		Run("wait 8");
		Assert.Equal(10, Score);
		Assert.True(Script<Animator>("Points(Clone)").GetBool("plus10"));
		Run("wait 30");
		Assert.False(meteor.GetSetIsRun);
		// Returned to the pool at x 10, where Release and the manager look for free meteors.
		Assert.Equal(10f, meteor.transform.position.x);
		Run("wait 40");
		Assert.Empty(All("Points(Clone)"));
		Assert.Equal("Score: 10", Screen);
		// Turning releases back on lets the manager send this same pooled meteor again within 61
		// frames.
		Script<MeteorManagerScript>("MeteorManager").isRestart = false;
		Run("wait 61");
		Assert.True(meteor.GetSetIsRun);
	}

	[Theory]
	[InlineData(1.1f, 30, "soclose")]
	[InlineData(0.9f, 128, "perfect")]
	public void ANearMissScoresThirtyAndACloserPassOneHundredTwentyEight(float offset, int points, string words)
	{
		StartQuietRound();
		// Passing 1.1 units beside the ship gives soclose and 30; passing 0.9 units gives perfect
		// and 128.
		Release(At("Player").x + offset, 4, 0, -5);
		Run("wait 80");
		GameObject[] superWords = All("SuperWords(Clone)");
		Assert.Single(superWords);
		Assert.True(superWords[0].GetComponent<Animator>().GetBool(words));
		Run("wait 40");
		Assert.Equal(points, Score);
		Assert.Equal("Score: " + points, Screen);
	}

	[Theory]
	[InlineData(0, "Max Score: Your!!! Our congratulation", 40)]
	[InlineData(1000, "Max Score: 1000", 1000)]
	public void AHitEndsTheRoundAndSavesOnlyABetterScore(int saved, string maxLine, int savedAfter)
	{
		// With 0 nothing is stored, since the constructor deleted the prefs file, so 40 becomes
		// the new best and the congratulation line shows.
		if (saved > 0)
		{
			PlayerPrefs.SetInt("MaxScore", saved);
		}
		StartQuietRound();
		Script<MeteorManagerScript>("MeteorManager").isRestart = false;
		Script<GameManagerScript>("GameManager").myScore = 40;
		Hit();
		Assert.False(Shown("Player"));
		Assert.Equal("GameOver\nYour Score: 40\n" + maxLine + "\nPress tap to restart the game:)", Screen);
		Assert.Equal(savedAfter, PlayerPrefs.GetInt("MaxScore"));
		Assert.Equal(new Vector3(0, -1.2f, -1), At("GoButton"));
		Assert.True(Shown("ShareBtn") && Shown("GoButton") && !Shown("HelpButton"));
		// Releases were switched back on, so no running meteor 180 frames after the hit shows that
		// game over stops them.
		Run("wait 180");
		Assert.Equal(0, Running);
	}

	[Fact]
	public void GoOnTheGameOverScreenStartsAgainAndTheMaxScoreOutlastsTheProgram()
	{
		StartQuietRound();
		Script<GameManagerScript>("GameManager").myScore = 40;
		Hit();
		GameObject ended = Find("GameManager");
		Run("tap GoButton", "wait 1");
		// Go here builds a new GameManager object, not the ended one.
		Assert.NotSame(ended, Find("GameManager"));
		Assert.True(Shown("GameTitle") && Shown("GoButton"));
		Assert.Equal("", Screen);
		StartQuietRound();
		Hit();
		Assert.Contains("Max Score: 40\n", Screen);
		// Restarting the example without deleting PlayerPrefs.txt, so the best of 40 can only come
		// from what was saved.
		Example.Start();
		StartQuietRound();
		Hit();
		Assert.Contains("Max Score: 40\n", Screen);
	}

	[Fact]
	public void ShareOnTheGameOverScreenIsLoggedAndHidesTheButtons()
	{
		StartQuietRound();
		Hit();
		Run("tap ShareBtn");
		Assert.Contains("ShareBtn is clicked", Output);
		Assert.False(Shown("GoButton") || Shown("ShareBtn"));
	}

	[Fact]
	public void EscapeQuits()
	{
		// Run returns false once the game has quit.
		Assert.False(Run("key Escape 1", "wait 1"));
		Assert.EndsWith("quit", Output.Trim());
	}

	[Theory]
	[InlineData(1f, 2f, 0.1f, 0.2f)]
	[InlineData(5f, 1f, 0f, 0f)]
	public void TiltMovesTheCameraOnlyWhileItIsSmall(float x, float y, float cameraX, float cameraY)
	{
		// A tilt of (1, 2) moves the camera a tenth as far. A tilt of (5, 1) leaves it at the
		// origin.
		Run("tilt " + x + " " + y, "wait 1");
		Assert.Equal(new Vector3(cameraX, cameraY, -10), At("Main Camera"));
	}
}
