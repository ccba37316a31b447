/*
 * Checks each play mode and the shared tap rules through the Player base, which starts a fresh
 * game, taps tiles by value and advances fixed frames. Each test reads the asked number from the
 * quest text, taps tiles, runs time forward and asserts on tile visibility and the hint count.
 * Seen treats a tile as visible when characters 3 and 4 of its Scene.Tile rendering are not both
 * blank.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Player {
	bool Seen(BlockNumber tile) => Scene.Tile(tile).Substring(3, 2) != "  ";

	[Fact]
	public void Step_up_asks_1_to_63_in_order_removes_right_tiles_and_finishes_on_63(){
		Play("StepUp");
		Assert.Equal(1, Asked);
		TapValue(1);
		// Three quarters of a second is long enough for a right tap's tile to finish being removed
		// before the test checks it.
		Run(0.75f);
		Assert.False(TileOf(1).gameObject.activeInHierarchy);
		// Range(2, 62) is 2 through 63, so after 1 the mode must ask every remaining number in
		// ascending order and then finish.
		Assert.Equal(Enumerable.Range(2, 62), PlayToFinish());
	}

	[Fact]
	public void Random_asks_each_number_once_in_random_order(){
		Play("Random");
		var asked = PlayToFinish();
		Assert.Equal(Enumerable.Range(1, 63), asked.OrderBy(number => number));
		// A shuffle of 63 numbers that lands back in ascending order is practically impossible, so
		// this rarely fails by chance.
		Assert.NotEqual(Enumerable.Range(1, 63), asked);
	}

	[Fact]
	public void Reverse_shows_the_digits_swapped_and_asks_the_true_value(){
		Play("Reverse");
		// Tile value 47 must show the digits "74", and the asked value stays the true 47.
		Assert.All(scene.tiles, tile => Assert.Equal($"{tile.value % 10}{tile.value / 10}", Scene.Digits(tile, "spr_digit_")));
		Assert.Equal(63, PlayToFinish().Length);
	}

	[Fact]
	public void Timed_changes_the_asked_number_every_5_seconds_and_clears_a_shown_hint(){
		Play("Timed", "Normal", ("Hint", 1));
		Tap("btn_Hint");
		var hinted = TileOf(Asked);
		// At 4.8 s the hint is still up; the next 0.3 s crosses 5 s, so the asked number changes
		// and the hinted tile goes plain.
		Run(4.8f);
		Assert.Equal("shown", Scene.Shown(hinted.spr_block));
		Run(0.3f);
		Assert.Equal("plain", Scene.Shown(hinted.spr_block));
		var asked = new HashSet<int> { Asked };
		// Four more 5-second periods give at least five samples, so at least two distinct numbers
		// are expected.
		for(int change = 0; change < 4; change++){
			Run(5);
			asked.Add(Asked);
		}
		Assert.True(asked.Count > 1);
	}

	[Fact]
	public void Result_asks_a_sum_or_difference_whose_result_is_the_right_tile(){
		Play("Result");
		var quest = scene.Quest().Split(' ');
		int a = int.Parse(quest[0]), b = int.Parse(quest[2]);
		// A quest "40 - 12" gives 28, and tile 28 is the one that must light up.
		int result = quest[1] == "+" ? a + b : a - b;
		TapValue(result);
		Assert.Equal("shown", Scene.Shown(TileOf(result).spr_block));
		Assert.NotEqual(string.Join(" ", quest), scene.Quest());
	}

	[Fact]
	public void Array_shows_lists_of_3_to_9_a_second_a_number_then_takes_them_in_order(){
		Play("Array");
		var sizes = new List<int>();
		// Ten lists are played, and the list size follows the sequence asserted below.
		while(sizes.Count < 10){
			var list = scene.Quest().Split(' ').Select(int.Parse).ToArray();
			sizes.Add(list.Length);
			// A tap while the list is still on screen has no effect, so the tile stays plain.
			TapValue(list[0]);
			Assert.Equal("plain", Scene.Shown(TileOf(list[0]).spr_block));
			// The list stays up one second per number: 3 seconds for a 3-number list, after which
			// the quest is blank.
			Run(list.Length);
			Assert.Equal("", scene.Quest());
			// Only in the first round, tapping the second number before the first marks that tile
			// wrong.
			if(sizes.Count == 1){
				TapValue(list[1]);
				Assert.Equal("wrong", Scene.Shown(TileOf(list[1]).spr_block));
				Run(0.75f);
			}
			foreach(var number in list){
				TapValue(number);
			}
		}
		Assert.Equal(new[] { 3, 4, 5, 6, 6, 7, 7, 8, 8, 9 }, sizes);
		Assert.True(scene.layerFinish.obj_Finish.activeInHierarchy);
	}

	[Fact]
	public void Quarter_turns_each_tile_by_its_id_modulo_4_quarter_turns(){
		Play("Random", "Quarter");
		// A tile with id 6 gives 6 % 4 = 2 quarter turns, which is 180 degrees.
		Assert.All(scene.tiles, tile => Assert.Equal(tile.id % 4 * 90, tile.obj_number.transform.rotation.eulerAngles.z));
	}

	[Fact]
	public void Appear_flashes_neighbours_alternately_every_5_seconds(){
		Play("StepUp", "Appear");
		Run(2);
		Assert.True(Seen(scene.tiles[0]));
		Assert.False(Seen(scene.tiles[1]));
		// At 2 s the first tile is visible and its neighbour hidden; at 7 s, past the 5-second
		// switch, they trade places.
		Run(5);
		Assert.False(Seen(scene.tiles[0]));
		Assert.True(Seen(scene.tiles[1]));
	}

	[Fact]
	public void A_wrong_tap_marks_the_tile_for_0_7_seconds_and_a_right_one_removes_it(){
		Play("StepUp");
		TapValue(2);
		Assert.Equal("wrong", Scene.Shown(TileOf(2).spr_block));
		Assert.Equal(1, Asked);
		Run(0.75f);
		Assert.Equal("plain", Scene.Shown(TileOf(2).spr_block));
		Assert.True(TileOf(2).gameObject.activeInHierarchy);
		TapValue(1);
		Assert.Equal("shown", Scene.Shown(TileOf(1).spr_block));
		Run(0.75f);
		Assert.False(TileOf(1).gameObject.activeInHierarchy);
		Assert.Equal(2, Asked);
	}

	[Fact]
	public void Hint_spends_one_to_show_the_asked_tile_and_waits_for_it_to_be_tapped(){
		Play("StepUp", "Normal", ("Hint", 2));
		Tap("btn_Hint");
		Assert.Equal("shown", Scene.Shown(TileOf(1).spr_block));
		Assert.Equal("01", Scene.Digits(scene.buttonHint, "spr_digit_"));
		// While the hinted tile is still untapped, a second press spends nothing, so the count
		// stays 1.
		Tap("btn_Hint");
		Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
		TapValue(1);
		Tap("btn_Hint");
		Assert.Equal("shown", Scene.Shown(TileOf(2).spr_block));
		TapValue(2);
		// With no hints left, the button does nothing and tile 3 stays plain.
		Tap("btn_Hint");
		Assert.Equal("plain", Scene.Shown(TileOf(3).spr_block));
		Assert.Equal(0, PlayerPrefs.GetInt("Hint"));
	}
}
