/*
 * Covers the pause and finish panels that sit over a running game: pausing, resuming, finishing,
 * retrying, returning to the menu and the hint and ad buttons on those panels. Time is read from
 * the scoreboard's sprite digits, and the service calls are checked by counting lines in the
 * captured output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests : Player {
	/// <summary>
	/// The elapsed time as the scoreboard's four digits.
	/// </summary>
	string Time => Scene.Digits(scene.scoreboard, "spr_digit_");

	[Fact]
	public void Pause_hides_the_board_stops_the_time_and_shows_the_banner_until_Back(){
		Play("StepUp");
		Run(1.1f);
		Tap("btn_Pause");
		Assert.True(scene.layerFinish.obj_Pause.activeInHierarchy);
		Assert.False(scene.gamePlay.obj_poolNumbers.activeInHierarchy);
		Assert.Equal(1, Count("AdMob banner shown"));
		string time = Time;
		Run(2);
		// Two seconds pass while paused, and the shown time must not move.
		Assert.Equal(time, Time);
		Tap("btn_Back");
		Assert.False(scene.layerFinish.gameObject.activeInHierarchy);
		Assert.True(scene.gamePlay.obj_poolNumbers.activeInHierarchy);
		Run(2);
		Assert.NotEqual(time, Time);
	}

	[Fact]
	public void Finish_shows_the_time_as_a_first_best_saves_and_posts_it_and_grants_a_hint(){
		Play("StepUp");
		// Ten seconds elapse before play, so the finish time is not zero when it is formatted as
		// "0000".
		Run(10);
		PlayToFinish();
		int score = scene.scoreboard.score;
		Assert.Equal(score.ToString("0000"), Scene.Digits(scene.layerFinish, "spr_time_digit_"));
		Assert.Equal(score.ToString("0000"), Scene.Digits(scene.layerFinish, "spr_best_digit_"));
		Assert.True(scene.layerFinish.obj_best.activeInHierarchy);
		Assert.Equal(score, PlayerPrefs.GetInt("Highscore00"));
		Assert.Equal(1, Count($"Score {score} reported to LEADERBOARD_ID_TIMER_STEPUP"));
		// Finishing grants one hint, shown as "01" on the in-game hint button.
		Assert.Equal("01", Scene.Digits(scene.buttonHint, "spr_digit_"));
	}

	[Fact]
	public void Retry_starts_the_same_mode_anew_and_Menu_goes_back_with_the_hints_refreshed(){
		Play("Random");
		Run(3);
		PlayToFinish();
		Run(1);
		Tap("btn_Retry");
		Assert.False(scene.layerFinish.gameObject.activeInHierarchy);
		// Retry brings back all 63 tiles, resets the clock and keeps the same mode's controller.
		Assert.Equal(63, scene.tiles.Count(tile => tile.gameObject.activeInHierarchy));
		Assert.Equal("0000", Time);
		Assert.NotNull(scene.gamePlay.gameObject.GetComponent<GameRandomController>());
		Tap("btn_Pause");
		Tap("btn_Menu");
		Assert.False(scene.scene_Play.activeInHierarchy);
		Assert.Equal("01", Scene.Digits(scene.menu, "spr_hint_digit_"));
		Assert.Contains("layers: menu select\n", scene.Show());
		Assert.Contains("selected: Random Normal\n", scene.Show());
	}

	[Fact]
	public void Hint_videos_on_the_panels_add_2_or_1_hints_to_the_hint_button(){
		Play("StepUp");
		PlayToFinish();
		// The finish panel's video button adds 2, raising the one hint granted at finish to 3.
		Tap("btn_3Hint");
		Assert.Equal("03", Scene.Digits(scene.buttonHint, "spr_digit_"));
		Tap("btn_Retry");
		Tap("btn_Pause");
		Tap("btn_1Hint");
		Assert.Equal("04", Scene.Digits(scene.buttonHint, "spr_digit_"));
		Assert.Equal(2, Count("Unity Ads video shown: rewardedVideo"));
	}

	[Fact]
	public void Pause_finish_and_menu_show_an_interstitial_on_the_1st_and_5th_call(){
		Play("StepUp");
		Tap("btn_Pause");
		Assert.Equal(1, Count("AdMob interstitial shown"));
		Tap("btn_Back");
		PlayToFinish();
		// The interstitial count goes 1 at the first pause, 2 at finish, 3 at Menu and 4 at the
		// next pause; the fifth call, the pause below, shows the second ad.
		Tap("btn_Menu");
		Tap("btn_Play");
		Tap("btn_Pause");
		Assert.Equal(1, Count("AdMob interstitial shown"));
		Tap("btn_Back");
		Tap("btn_Pause");
		Assert.Equal(2, Count("AdMob interstitial shown"));
	}
}
