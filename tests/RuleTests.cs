/*
 * Drives the best-time and achievement rules directly, calling FinishGame and UnlockGPAchievement
 * after a sign-in, and checks the stored values and the reports written to output.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Player {
	[Fact]
	public void Best_time_keeps_a_lower_stored_time_and_takes_and_posts_an_equal_or_lower_one(){
		Launch(("Highscore11", 120), ("FirstConnectGP", 1));
		Social.localUser.Authenticate(success => { });
		var layer = scene.layerFinish;
		// A time of 150 is worse than the stored 120, so 120 stays and is shown as the best
		// without the new-best marker.
		layer.FinishGame(1, 1, 150);
		Assert.Equal(120, PlayerPrefs.GetInt("Highscore11"));
		Assert.Equal("0120", Scene.Digits(layer, "spr_best_digit_"));
		Assert.False(layer.obj_best.activeSelf);
		// A time equal to the best counts as a new best and shows the marker.
		layer.FinishGame(1, 1, 120);
		Assert.True(layer.obj_best.activeSelf);
		layer.FinishGame(1, 1, 95);
		Assert.Equal(95, PlayerPrefs.GetInt("Highscore11"));
		Assert.Equal(1, Count("Score 95 reported to LEADERBOARD_ID_QUARTER_RANDOM"));
		Assert.Equal(0, Count("Score 150 reported to LEADERBOARD_ID_QUARTER_RANDOM"));
		// The equal 120 and the lower 95 each count as a new best, giving 2.
		Assert.Equal(2, PlayerPrefs.GetInt("HighscoreTimes"));
	}

	/// <summary>
	/// Tier targets follow from the cases: 6 of 10 is 60 percent and 11 of 20 is 55 percent; 51
	/// matches no tier and reports an empty id at 0.
	/// </summary>
	[Theory]
	[InlineData(5, "ACHIEVEMENT_ID_BEGINNER at 100")]
	[InlineData(6, "ACHIEVEMENT_ID_APPRENTICE at 60")]
	[InlineData(11, "ACHIEVEMENT_ID_PRO at 55")]
	[InlineData(50, "ACHIEVEMENT_ID_MASTER at 100")]
	[InlineData(51, " at 0")]
	public void Best_time_count_reports_the_tier_that_covers_it_as_a_percent(int times, string report){
		Launch();
		Social.localUser.Authenticate(success => { });
		GameSocialController.Instance.UnlockGPAchievement(1, times);
		Assert.Equal(1, Count("Achievement " + report + "%"));
	}
}
