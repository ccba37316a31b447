using UnityEngine;
using Xunit;

public class LaunchTests : Player {
	[Fact]
	public void Launch_shows_the_stored_hints_at_most_99_the_choice_and_a_hidden_banner(){
		Launch(("Hint", 120));
		Assert.Equal("99", Scene.Digits(scene.menu, "spr_hint_digit_"));
		Assert.Contains("selected: StepUp Normal\n", scene.Show().Replace("\r", ""));
		Assert.Equal(1, Count("AdMob banner hidden"));
		float scale = scene.select.btn_Play.transform.localScale.x;
		Run(0.5f);
		Assert.True(scene.select.btn_Play.transform.localScale.x < scale);
	}
}
