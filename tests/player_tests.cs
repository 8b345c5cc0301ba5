/*
 * Each test builds a fresh scene, feeds it event lines through run, and reads the result straight
 * off the objects that GameObject.Find reaches rather than from show's text. The checks here cover
 * the crossfader, the view switch and the effect pad. The v1 and v2 tests use the helpers get and
 * widgets through a static import.
 */
using UnityEngine;
using Xunit;

// The scripts share static state (exg, the objects that Find sees): tests run one at a time, each
// on a freshly built scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The parts both versions share: the view switch and the effect pad.
/// </summary>
public class player_tests {
	/// <summary>
	/// The object must exist in the current scene: a null from Find is dereferenced here and
	/// throws.
	/// </summary>
	public static T get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Lists alpha/depth for the three view widgets in build order. With the menu shown, as the
	/// scene starts, it reads "1/0 1/0 0/-1 ", trailing space included.
	/// </summary>
	static string widgets() {
		string s = "";
		foreach (string w in new string[] { "menu_1", "menu_2", "player_view" })
			s += get<UIWidget>(w).alpha + "/" + get<UIWidget>(w).depth + " ";
		return s;
	}

	[Fact]
	public void crossfader_lowers_the_deck_away_from_its_side() {
		scene s = new scene("v1");
		AudioSource left = get<AudioSource>("player_left");
		AudioSource right = get<AudioSource>("player_right");
		// With the left volume set to 0.8, a balance of 0.75 is expected to halve the left deck to
		// 0.4 and keep the right at 1. A double click is expected to restore the full volumes.
		s.run("slide volume_left 0.8");
		s.run("slide balance 0.75");
		Assert.Equal(0.4f, left.volume, 3);
		Assert.Equal(1f, right.volume, 3);
		s.run("slide balance 0.25");
		Assert.Equal(0.8f, left.volume, 3);
		Assert.Equal(0.5f, right.volume, 3);
		s.run("doubleclick balance");
		Assert.Equal(0.8f, left.volume, 3);
		Assert.Equal(1f, right.volume, 3);
	}

	[Fact]
	public void view_switch_flips_between_menu_and_player() {
		scene s = new scene("v1");
		s.run("click view");
		Assert.Equal("0/-1 0/-1 1/0 ", widgets());
		Assert.Equal("player", get<UISprite>("view").spriteName);
		s.run("click view");
		Assert.Equal("1/0 1/0 0/-1 ", widgets());
		Assert.Equal("menu", get<UISprite>("view").spriteName);
	}

	[Fact]
	public void sprite_name_the_atlas_lacks_leaves_the_sprite() {
		scene s = new scene("v1");
		s.atlas.sprites.Remove("player");
		s.run("click view");
		Assert.Equal("0/-1 0/-1 1/0 ", widgets());
		Assert.Equal("menu", get<UISprite>("view").spriteName);
	}

	[Fact]
	public void effect_pad_picks_and_fires_the_effect() {
		scene s = new scene("v1");
		s.run("click fx_next");
		Assert.Equal("FX 1", scene.text("screen_fx", "Label"));
		s.run("click fx_play");
		Assert.Equal("effect_2", get<AudioSource>("player_fx").lastOneShot.name);
	}

	[Fact]
	public void effect_pad_and_v1_deck_wrap_at_both_ends() {
		scene s = new scene("v1");
		s.run("click fx_prev");
		Assert.Equal(2, exg.cur_fx);
		Assert.Equal("effect_3", get<AudioSource>("player_fx").clip.name);
		s.run("click fx_next");
		Assert.Equal(0, exg.cur_fx);
		s.run("click prev_right");
		Assert.Equal("right_track_3", get<AudioSource>("player_right").clip.name);
		s.run("click next_right");
		Assert.Equal("right_track_1", get<AudioSource>("player_right").clip.name);
	}
}
