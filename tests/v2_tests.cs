/*
 * Works the v2 decks by clicking transport buttons and waiting whole clip lengths. It then reads
 * each deck's AudioSource, the sprite of its play button's icon child and its screen label.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using static player_tests;

/// <summary>
/// The v2 decks (buttonv2): the tracks are the playlists of music's musicset.
/// </summary>
public class v2_tests {
	static string icon(string button) {
		return GameObject.Find(button).transform.FindChild("icon").GetComponent<UISprite>().spriteName;
	}

	/// <summary>
	/// Formats the seconds in the invariant culture so that run parses them under any locale. Run
	/// then rounds them to whole 0.02 s frames.
	/// </summary>
	static void wait(scene s, float seconds) {
		s.run("wait " + seconds.ToString(CultureInfo.InvariantCulture));
	}

	[Fact]
	public void transport_plays_pauses_and_steps_with_wrap_around() {
		scene s = new scene("v2");
		AudioSource left = get<AudioSource>("player_left");
		s.run("click play_left");
		Assert.True(left.isPlaying);
		Assert.Equal("left_track_1", left.clip.name);
		Assert.Equal("pause", icon("play_left"));
		s.run("click play_left");
		Assert.False(left.isPlaying);
		Assert.Equal("play", icon("play_left"));
		s.run("click prev_left");
		Assert.Equal("left_track_3", left.clip.name);
		Assert.True(left.isPlaying);
		Assert.Equal("pause", icon("play_left"));
		Assert.Equal("left_track_3", scene.text("screen_left", "Label"));
		s.run("click next_left");
		Assert.Equal("left_track_1", left.clip.name);
		Assert.True(left.isPlaying);
	}

	[Fact]
	public void repeat_loops_the_track_and_without_it_the_deck_moves_on() {
		scene s = new scene("v2");
		AudioSource left = get<AudioSource>("player_left");
		s.run("click repeat_left");
		Assert.True(left.loop);
		Assert.Equal(169 / 255f, get<UISprite>("repeat_left").color.r, 3);
		s.run("click play_left");
		// With loop on, a wait of one clip length is expected to wrap the time back near zero on
		// the same track instead of moving on.
		wait(s, left.clip.length);
		Assert.Equal("left_track_1", left.clip.name);
		Assert.True(left.isPlaying);
		Assert.True(left.time < 1);
		s.run("click repeat_left");
		Assert.False(left.loop);
		Assert.Equal(1f, get<UISprite>("repeat_left").color.r);
		wait(s, left.clip.length);
		Assert.Equal("left_track_2", left.clip.name);
		Assert.True(left.isPlaying);
		Assert.Equal("pause", icon("play_left"));
	}

	[Fact]
	public void under_autonext_the_deck_loads_its_next_track_and_the_idle_other_deck_starts() {
		scene s = new scene("v2");
		AudioSource left = get<AudioSource>("player_left");
		AudioSource right = get<AudioSource>("player_right");
		s.run("click autonext");
		Assert.Equal("play", get<UISprite>("autonext").spriteName);
		s.run("click play_left");
		wait(s, left.clip.length);
		Assert.Equal("left_track_2", left.clip.name);
		Assert.False(left.isPlaying);
		Assert.Equal("play", icon("play_left"));
		Assert.True(right.isPlaying);
		Assert.Equal("pause", icon("play_right"));
		// Under repeat too, the ending deck hands play to the other one, not to itself.
		s.run("click repeat_right");
		// The test waits only the rest of the right clip, its length minus the time already
		// played, so that deck reaches its end as the left one did.
		wait(s, right.clip.length - right.time);
		Assert.Equal("right_track_2", right.clip.name);
		Assert.False(right.isPlaying);
		Assert.True(left.isPlaying);
		Assert.Equal("left_track_2", left.clip.name);
	}
}
