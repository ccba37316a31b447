/*
 * Covers the menu and select layers, all started through Player.Launch with optional saved values.
 * The tests tap menu buttons, read the sprite digits and text labels, and count lines that the ad,
 * store and social services write to the captured console output. The best-time keys are named
 * Highscore plus two digits, the first for the mode and the second for the difficulty, as the
 * leaderboard and best-screen checks show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Player {
	[Fact]
	public void Launch_shows_the_stored_hints_at_most_99_the_choice_and_a_hidden_banner(){
		Launch(("Hint", 120));
		// The stored value is 120, but the display caps at two digits, giving 99.
		Assert.Equal("99", Scene.Digits(scene.menu, "spr_hint_digit_"));
		Assert.Contains("selected: StepUp Normal\n", scene.Show());
		Assert.Equal(1, Count("AdMob banner hidden"));
		float scale = scene.select.btn_Play.transform.localScale.x;
		Run(0.5f);
		// The Play button pulses: half a second in, its scale has shrunk below the starting value.
		Assert.True(scene.select.btn_Play.transform.localScale.x < scale);
	}

	[Fact]
	public void Choosing_highlights_and_names_one_mode_and_difficulty_and_offers_time_for_timed_array_or_appear(){
		Launch();
		Tap("btn_Timed");
		Assert.Equal("Mode: Timed", scene.select.gui_textMode.text);
		Assert.True(scene.select.btn_GetTime.activeInHierarchy);
		Tap("btn_Random");
		Tap("btn_Quarter");
		Assert.Contains("selected: Random Quarter\n", scene.Show());
		Assert.Equal("Difficult: Quarter", scene.select.gui_textDifficult.text);
		// Random with Quarter offers no extra time, while Timed, Appear and Array all bring the
		// button back.
		Assert.False(scene.select.btn_GetTime.activeInHierarchy);
		Tap("btn_Appear");
		Assert.True(scene.select.btn_GetTime.activeInHierarchy);
		Tap("btn_Normal");
		Tap("btn_Array");
		Assert.True(scene.select.btn_GetTime.activeInHierarchy);
	}

	[Fact]
	public void Get_time_adds_a_hint_hides_its_button_and_lengthens_the_next_game_alone(){
		Launch();
		Tap("btn_Array");
		Tap("btn_GetTime");
		Assert.Equal(1, Count("Unity Ads video shown: rewardedVideo"));
		Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
		Assert.False(scene.select.btn_GetTime.activeInHierarchy);
		Tap("btn_Play");
		Run(3.3f);
		// With extra time, a 3-number Array list is still on screen at 3.3 s.
		Assert.Equal(3, scene.Quest().Split(' ').Length);
		Tap("btn_Pause");
		Tap("btn_Menu");
		Tap("btn_Play");
		Run(3.3f);
		// The second game has no extra time, so the same 3-second display has already ended at 3.3
		// s.
		Assert.Equal("", scene.Quest());
	}

	[Fact]
	public void Get_hint_in_the_menu_adds_one_and_refreshes_the_count(){
		Launch(("Hint", 4));
		Tap("btn_GetHint");
		Assert.Equal(1, Count("Unity Ads video shown: rewardedVideo"));
		Assert.Equal("05", Scene.Digits(scene.menu, "spr_hint_digit_"));
	}

	[Fact]
	public void Best_screen_shows_the_chosen_modes_three_bests_and_goes_back_to_select(){
		Launch(("Highscore10", 1234), ("Highscore11", 75), ("Highscore12", 12000));
		Tap("btn_Best");
		Assert.False(scene.select.btn_Play.activeInHierarchy);
		Tap("best_Random");
		// Highscore10, 11 and 12 fill Random's normal, quarter and appear slots; 75 is zero-padded
		// to 0075, and 12000 shows as the four-digit cap 9999.
		Assert.Contains("best Random: normal 1234 quarter 0075 appear 9999\n", scene.Show());
		Tap("best_Back");
		Assert.False(scene.menu.layer_Best.activeInHierarchy);
		Assert.True(scene.select.btn_Play.activeInHierarchy);
	}

	[Fact]
	public void Leaderboard_signs_in_uploads_the_18_bests_once_then_shows(){
		Launch(("Highscore00", 40));
		Tap("btn_Best");
		Tap("best_Leaderboard");
		Assert.Equal(1, Count("Signed in"));
		// Six modes times three difficulties gives 18 score lines; the stored 40 goes to the
		// StepUp normal board, and the first upload unlocks ROOKIE.
		Assert.Equal(18, output.ToString().Split('\n').Count(line => line.StartsWith("Score ")));
		Assert.Equal(1, Count("Score 40 reported to LEADERBOARD_ID_TIMER_STEPUP"));
		Assert.Equal(1, Count("Achievement ACHIEVEMENT_ID_ROOKIE at 100%"));
		Assert.Equal(0, Count("Leaderboard shown"));
		// The second press only opens the leaderboard, and the score-line count stays at 18, so
		// nothing is uploaded again.
		Tap("best_Leaderboard");
		Assert.Equal(1, Count("Leaderboard shown"));
		Assert.Equal(18, output.ToString().Split('\n').Count(line => line.StartsWith("Score ")));
	}

	[Fact]
	public void Rate_opens_the_store_page(){
		Launch();
		Tap("btn_Rate");
		Assert.Contains("URL opened: https://", output.ToString());
		Assert.Contains("details?id=com.example.numbergame", output.ToString());
	}

	[Fact]
	public void Back_key_shows_an_AppBrain_interstitial_on_the_select_layer_alone(){
		Launch();
		scene.Back();
		scene.Frame(step);
		Assert.Equal(1, Count("AppBrain interstitial shown"));
		Tap("btn_Best");
		scene.Back();
		scene.Frame(step);
		// Once the best screen is up, Back shows no further interstitial.
		Assert.Equal(1, Count("AppBrain interstitial shown"));
	}

	[Fact]
	public void Hints_and_best_times_are_still_there_after_a_new_start(){
		Play("Reverse");
		PlayToFinish();
		string time = Scene.Digits(scene.layerFinish, "spr_time_digit_");
		Launch();
		// Finishing a game granted one hint, and after the relaunch it is read back from saved
		// data along with the best time.
		Assert.Equal("01", Scene.Digits(scene.menu, "spr_hint_digit_"));
		Tap("btn_Best");
		Tap("best_Reverse");
		Assert.Equal(time, Scene.Digits(scene.best, "spr_normal_digit_"));
	}
}
