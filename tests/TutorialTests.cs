/*
 * Checks the help tutorial. Help hides the menu and shows the arrows. The arrows at (5, -3) and
 * (-5, -3) turn pages and ignore presses while a page moves. Going past either end closes the
 * tutorial. The arrows do nothing during a round, and the panel demos run. Page text is read as
 * the screen labels joined by " | ".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Scene
{
	/// <summary>
	/// Page one's two labels as Screen joins them.
	/// </summary>
	const string PageOne = "Tap anywhere\nin the screen to\nmove the craft | Swipe to make a dash.";

	static GameObject[] Arrows { get { return All("ArrowBtn(Clone)"); } }

	static GameObject[] Windows { get { return All("TutorialWindow(Clone)"); } }

	[Fact]
	public void HelpHidesTheMenuShowsTheArrowsAndSlidesInPageOneWhileTheShipStays()
	{
		Run("tap HelpButton");
		Assert.False(Shown("GameTitle") || Shown("GoButton") || Shown("HelpButton"));
		Assert.True(Arrows.All(arrow => arrow.renderer.enabled));
		Run("wait 80");
		Assert.Equal("", Screen);
		Vector3 ship = At("Player");
		// A hold away from the arrows shows page one's text and leaves the ship where it was.
		Run("hold 3 1 10");
		Assert.Equal(PageOne, Screen);
		Assert.Equal(ship, At("Player"));
	}

	[Fact]
	public void TheArrowsTurnThePagesButNotWhileTheyMove()
	{
		Run("tap HelpButton", "wait 90", "hold 5 -3 1");
		// This left press comes while page two is still sliding in, so it is ignored and page two
		// stays.
		Run("hold -5 -3 1", "wait 90");
		Assert.StartsWith("Tap the craft\nto use the bonus", Screen);
		Assert.Contains("Credits:", Screen);
		Run("hold -5 -3 1", "wait 90");
		Assert.Equal(PageOne, Screen);
	}

	[Theory]
	[InlineData(1, "hold -5 -3 1")]
	[InlineData(2, "hold 5 -3 1")]
	public void PastEitherEndTheTutorialClosesAndHelpOpensItAgain(int page, string arrow)
	{
		Run("tap HelpButton", "wait 90");
		// Page 2 is reached first with a right press, so each case presses outward past its end.
		if (page == 2)
		{
			Run("hold 5 -3 1", "wait 90");
		}
		Run(arrow);
		Assert.DoesNotContain(Arrows, one => one.renderer.enabled);
		Assert.False(Shown("GameTitle"));
		Run("wait 90");
		Assert.True(Shown("GameTitle") && Shown("GoButton") && Shown("HelpButton"));
		Assert.Equal("", Screen);
		Run("tap HelpButton", "wait 90");
		Assert.Equal(PageOne, Screen);
	}

	[Fact]
	public void TheHiddenArrowsDoNothingDuringARound()
	{
		StartQuietRound();
		Run("hold 5 -3 1", "hold -5 -3 1", "wait 90");
		Assert.Equal("Score: 0", Screen);
		// Every panel stays at x 10 or beyond, off the screen.
		Assert.True(Windows.All(window => window.transform.position.x >= 10));
	}

	[Fact]
	public void TheMoveDemoComesRoundToItsFirstStep()
	{
		Run("wait 2");
		FingerScript finger = Windows[0].transform.FindChild("Finger").GetComponent<FingerScript>();
		Transform craft = Windows[0].transform.FindChild("TutorialPlayer");
		Run("wait 90");
		// The finger's step goes 2, then 1, then 2 again, while the demo craft moves right, then
		// left.
		Assert.Equal(2, finger.GetSetAnimId);
		Run("wait 75");
		Assert.True(craft.localPosition.x > 0);
		Run("wait 60");
		Assert.Equal(1, finger.GetSetAnimId);
		Assert.True(craft.localPosition.x < 0);
		Run("wait 90");
		Assert.Equal(2, finger.GetSetAnimId);
	}

	[Fact]
	public void TheOtherPanelsShowTheirParts()
	{
		Run("wait 100");
		Assert.True(Windows[1].transform.FindChild("NewBlue").gameObject.renderer.enabled);
		Assert.Equal(2, Windows[2].transform.FindChild("Finger").GetComponent<FingerScript>().GetSetAnimId);
		Transform credits = Windows[3].transform;
		// The credits panel shows these three children and hides its finger and craft.
		Assert.True(new[] { "im", "Torbetec", "Zenvenia" }.All(name => credits.FindChild(name).gameObject.renderer.enabled));
		Assert.False(credits.FindChild("Finger").gameObject.renderer.enabled || credits.FindChild("TutorialPlayer").gameObject.renderer.enabled);
	}
}
