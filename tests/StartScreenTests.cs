/*
 * Checks the start screen's menu, its 72 stars, comets and steam clones, a star wrapping from the
 * bottom back to the top, and the title clip's timing. It also checks that every easing type runs
 * from 0 to 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using YourFavouriteNamespace;

public class StartScreenTests : Scene
{
	[Fact]
	public void TheStartScreenShowsTheMenuOverDriftingStarsAndPlaysATitleClip()
	{
		Run("wait 120");
		Assert.True(Shown("GameTitle") && Shown("GoButton") && Shown("HelpButton"));
		Assert.False(Shown("ShareBtn"));
		Assert.Equal("", Screen);
		Assert.Equal(72, new[] { "StarR(Clone)", "StarG(Clone)", "StarB(Clone)" }.Sum(name => All(name).Length));
		Assert.Equal(4, All("Comet(Clone)").Length);
		Assert.Equal(6, All("Steam(Clone)").Length);
		Transform star = Find("StarR(Clone)").transform;
		// Moving 0.01 a frame, the star reaches -3.995, and the next frame takes it past -4 and
		// back to 4.
		star.position = new Vector3(1, -3.985f, 1);
		Run("wait 1");
		Assert.Equal(-3.995f, star.position.y, 3);
		Run("wait 1");
		Assert.Equal(4f, star.position.y);

		Animator title = Script<Animator>("GameTitle");
		// Counting starts at 122, the frames already waited, and stops at 600.
		int frame = 122;
		while (frame < 600 && !title.GetBool("First") && !title.GetBool("Second"))
		{
			Run("wait 1");
			frame++;
		}
		Assert.InRange(frame, 300, 599);
		Run("wait 61");
		Assert.False(title.GetBool("First") || title.GetBool("Second"));
	}

	[Fact]
	public void EveryEaseInRunsFromZeroToOne()
	{
		foreach (EasingType type in System.Enum.GetValues<EasingType>())
		{
			Assert.Equal(0f, Easing.EaseIn(0, type), 4);
			Assert.Equal(1f, Easing.EaseIn(1, type), 4);
			Assert.InRange(Easing.EaseIn(0.75f, type), 0f, 1f);
		}
		// Quadratic easing squares its input: 0.5 gives 0.25.
		Assert.Equal(0.25f, Easing.EaseIn(0.5f, EasingType.Quadratic), 4);
	}
}
