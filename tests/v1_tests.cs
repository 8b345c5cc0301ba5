/*
 * Works the two v1 decks with seek slides, transport clicks and waits. It then checks each deck's
 * AudioSource, the button sprites, the row colours of the grid and the title label.
 */
using UnityEngine;
using Xunit;
using static player_tests;

/// <summary>
/// The v1 decks (buttom): each deck's tracks are the children of its grid.
/// </summary>
public class v1_tests {
	/// <summary>
	/// Gives the label colour of row n in a deck's grid. The scene starts every row black, so a
	/// non-zero channel marks the row the deck has lit.
	/// </summary>
	static Color row(string side, int n) {
		return GameObject.Find("grid_" + side).transform.GetChild(n).FindChild("Label").GetComponent<UILabel>().color;
	}

	[Fact]
	public void transport_plays_from_the_seek_point_pauses_and_steps() {
		scene s = new scene("v1");
		AudioSource left = get<AudioSource>("player_left");
		s.run("slide seek_left 0.5");
		s.run("click play_left");
		Assert.True(left.isPlaying);
		Assert.Equal(left.clip.length / 2, left.time, 1);
		Assert.Equal("pause", get<UISprite>("play_left").spriteName);
		s.run("click play_left");
		Assert.False(left.isPlaying);
		Assert.Equal("play", get<UISprite>("play_left").spriteName);
		s.run("click next_left");
		Assert.Equal("left_track_2", left.clip.name);
		Assert.True(left.isPlaying);
		Assert.Equal(0f, row("left", 0).r);
		Assert.NotEqual(0f, row("left", 1).r);
		Assert.Equal("left_track_2", scene.text("tabloid_left", "title"));
	}

	[Fact]
	public void deck_goes_on_with_its_own_list_or_repeats_the_track() {
		scene s = new scene("v1");
		AudioSource left = get<AudioSource>("player_left");
		// The scene creates the three effect clips first, so left_track_1 is 20.5 + 3 × 3 = 29.5 s
		// long. A seek of 0.99 leaves about 0.3 s, and the one-second wait of 50 frames runs past
		// the end.
		s.run("slide seek_left 0.99");
		s.run("click play_left");
		s.run("wait 1");
		Assert.Equal("left_track_2", left.clip.name);
		Assert.True(left.isPlaying);
		// The repeat button starts on the pause sprite, so the test expects a click to show play.
		// Track one's end is then expected to restart it rather than step on, with the right deck
		// left idle.
		s.run("click repeat_left");
		Assert.Equal("play", get<UISprite>("repeat_left").spriteName);
		s.run("click prev_left");
		s.run("click play_left");
		s.run("click play_left");
		s.run("wait 1");
		Assert.Equal("left_track_1", left.clip.name);
		Assert.True(left.isPlaying);
		Assert.True(left.time < 1);
		Assert.False(get<AudioSource>("player_right").isPlaying);
	}

	[Fact]
	public void under_autonext_the_other_deck_steps_to_its_next_track_and_plays() {
		scene s = new scene("v1");
		s.run("click autonext");
		Assert.True(get<buttom>("play_left").autonext);
		Assert.True(get<buttom>("play_right").autonext);
		Assert.Equal("play", get<UISprite>("autonext").spriteName);
		s.run("slide seek_left 0.99");
		s.run("click play_left");
		s.run("wait 1");
		Assert.False(get<AudioSource>("player_left").isPlaying);
		Assert.Equal("left_track_1", get<AudioSource>("player_left").clip.name);
		Assert.True(get<AudioSource>("player_right").isPlaying);
		Assert.Equal("right_track_2", get<AudioSource>("player_right").clip.name);
		Assert.Equal("pause", get<UISprite>("play_right").spriteName);
	}
}
