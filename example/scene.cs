using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part for the scripts: builds the scene of shared/jobs.md for v1 or v2, sends
/// Start, runs frames and turns typed events into clicks and drags. The tests go through it too.
/// </summary>
public class scene {
public const float frame_time = 0.02f;
public List<GameObject> objects = new List<GameObject>();
public UIAtlas atlas = new UIAtlas();
public List<string> errors = new List<string>();
static List<GameObject> last = new List<GameObject>();
private int clips;

public scene(string version) {
	// A new scene replaces the last one, as loading a scene does in Unity; statics start anew.
	foreach (GameObject o in last) GameObject.Destroy(o);
	last = objects;
	exg.cur_left = 0;
	exg.cur_right = 0;
	exg.cur_fx = 0;
	exg.autonext = false;
	exg.isscratch = false;
	atlas.sprites.AddRange(new string[] { "play", "pause", "menu", "player" });

	foreach (string side in new string[] { "left", "right" }) {
		add("player_" + side).AddComponent<AudioSource>();
		slider("volume_" + side, 1);
	}
	balance b = slider("balance", 0.5f).gameObject.AddComponent<balance>();
	b.volume_left = GameObject.Find("volume_left");
	b.volume_right = GameObject.Find("volume_right");
	b.player_left = GameObject.Find("player_left");
	b.player_right = GameObject.Find("player_right");

	// The view button: menu widgets first, the player widget last, the menu shown.
	GameObject[] widgets = { add("menu_1"), add("menu_2"), add("player_view") };
	foreach (GameObject w in widgets) w.AddComponent<UIWidget>();
	widgets[2].GetComponent<UIWidget>().alpha = 0;
	widgets[2].GetComponent<UIWidget>().depth = -1;
	GameObject view = add("view");
	change c = view.AddComponent<change>();
	c.target = sprite(view, "menu");
	c.menu = "menu";
	c.player = "player";
	c.buttons = widgets;

	GameObject music_fx = add("music_fx");
	music_fx.AddComponent<musicset_fx>().music_fx = new AudioClip[] { clip("effect_1"), clip("effect_2"), clip("effect_3") };
	add("player_fx").AddComponent<AudioSource>();
	add("Label", add("screen_fx")).AddComponent<UILabel>();
	foreach (string func in new string[] { "next", "prev", "play" }) {
		button_fx f = add("fx_" + func).AddComponent<button_fx>();
		f.music = music_fx;
		f.player = GameObject.Find("player_fx");
		f.func = func;
	}

	if (version == "v1") build_v1();
	else build_v2();
	foreach (GameObject o in objects) send(o, "Start");
}

void build_v1() {
	foreach (string side in new string[] { "left", "right" }) {
		GameObject grid = add("grid_" + side);
		for (int n = 1; n <= 3; n++) {
			GameObject track = add(side + "_track_" + n, grid);
			track.AddComponent<AudioSource>().clip = clip(track.name);
			UILabel l = add("Label", track).AddComponent<UILabel>();
			l.text = track.name;
			l.color = new Color(0, 0, 0);
		}
		GameObject tabloid = add("tabloid_" + side);
		add("title", tabloid).AddComponent<UILabel>();
		slider("seek_" + side, 0);
		GameObject play = add("play_" + side);
		foreach (string func in new string[] { "play", "next", "prev", "repeat" }) {
			GameObject o = func == "play" ? play : add(func + "_" + side);
			buttom d = o.AddComponent<buttom>();
			d.target = sprite(o, func == "repeat" ? "pause" : "play");
			d.playSprite = "play";
			d.pauseSprite = "pause";
			d.audiogrid = grid;
			d.play = play;
			d.tabloid = tabloid;
			d.func = func;
			d.player = "player_" + side;
			d.control = "seek_" + side;
		}
	}
	GameObject a = add("autonext");
	buttom auto = a.AddComponent<buttom>();
	auto.target = sprite(a, "pause");
	auto.playSprite = "play";
	auto.pauseSprite = "pause";
	auto.play = GameObject.Find("play_left");
	auto.func = "autonext";
}

void build_v2() {
	musicset m = add("music").AddComponent<musicset>();
	m.playlist_left = new AudioClip[] { clip("left_track_1"), clip("left_track_2"), clip("left_track_3") };
	m.playlist_right = new AudioClip[] { clip("right_track_1"), clip("right_track_2"), clip("right_track_3") };
	foreach (string side in new string[] { "left", "right" }) {
		foreach (string func in new string[] { "play", "next", "prev", "repeat" }) {
			GameObject o = add(func + "_" + side);
			buttonv2 d = v2_button(o, func);
			d.side = side;
			sprite(add("icon", o), func == "play" ? "play" : null);
		}
		add("Label", add("screen_" + side)).AddComponent<UILabel>();
	}
	v2_button(add("autonext"), "autonext").target.spriteName = "pause";
}

buttonv2 v2_button(GameObject o, string func) {
	buttonv2 d = o.AddComponent<buttonv2>();
	d.target = sprite(o, null);
	d.playSprite = "play";
	d.pauseSprite = "pause";
	d.func = func;
	d.music = GameObject.Find("music");
	return d;
}

GameObject add(string name, GameObject parent = null) {
	GameObject o = new GameObject(name);
	if (parent != null) o.transform.parent = parent.transform;
	objects.Add(o);
	return o;
}

UISprite sprite(GameObject o, string name) {
	UISprite s = o.AddComponent<UISprite>();
	s.atlas = atlas;
	s.spriteName = name;
	return s;
}

UISlider slider(string name, float value) {
	UISlider s = add(name).AddComponent<UISlider>();
	s.value = value;
	return s;
}

/// <summary>
/// A placeholder clip: a name and a length between 20 and 50 s, no two alike, no sound.
/// </summary>
AudioClip clip(string name) {
	return new AudioClip(name, 20.5f + 3 * clips++);
}

/// <summary>
/// Sends a message as the engine does: an exception is reported and the other objects go on.
/// </summary>
void send(GameObject o, string message) {
	try {
		o.SendMessage(message);
	}
	catch (TargetInvocationException x) {
		string e = "error: " + o.name + "." + message + ": " + x.GetBaseException().GetType().Name + ": " + x.GetBaseException().Message;
		if (!errors.Contains(e)) errors.Add(e);
	}
}

/// <summary>
/// One frame: every playing source moves on (wrapping when it loops, else stopping and rewinding
/// at its clip's end), then every object gets Update.
/// </summary>
public void frame() {
	foreach (GameObject o in objects) {
		AudioSource a = o.GetComponent<AudioSource>();
		if (a == null || !a.isPlaying || a.clip == null) continue;
		a.time += frame_time;
		if (a.time >= a.clip.length) {
			if (a.loop) a.time -= a.clip.length;
			else a.Stop();
		}
	}
	foreach (GameObject o in objects) send(o, "Update");
}

/// <summary>
/// Runs one event line (click NAME, doubleclick NAME, slide NAME VALUE, wait SECONDS) and returns
/// what the player shows after it, or one line saying why it could not run.
/// </summary>
public string run(string line) {
	errors.Clear();
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	string ev = w.Length > 0 ? w[0] : "";
	GameObject o = w.Length > 1 ? GameObject.Find(w[1]) : null;
	float v = 0;
	bool number = w.Length > 1 && float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out v);
	if ((ev == "click" || ev == "doubleclick") && w.Length == 2 || ev == "slide" && w.Length == 3 && number) {
		if (o == null) return "no object named " + w[1];
		if (ev == "click") send(o, "OnClick");
		else if (ev == "doubleclick") send(o, "OnDoubleClick");
		else if (o.GetComponent<UISlider>() == null) return w[1] + " is no slider";
		else o.GetComponent<UISlider>().value = v;
		frame();
	}
	else if (ev == "wait" && w.Length == 2 && number) {
		for (int n = (int)Math.Round(v / frame_time); n > 0; n--) frame();
	}
	else return "unknown event: " + line;
	return show();
}

/// <summary>
/// What the player shows: each deck, the effect pad and the view button.
/// </summary>
public string show() {
	string s = "";
	foreach (string side in new string[] { "left", "right" }) {
		AudioSource a = GameObject.Find("player_" + side).GetComponent<AudioSource>();
		GameObject play = GameObject.Find("play_" + side);
		s += side + " deck: clip " + (a.clip == null ? "none" : a.clip.name + " (" + num(a.clip.length) + " s)")
			+ ", time " + num(a.time) + (a.isPlaying ? ", playing" : ", stopped") + ", volume " + num(a.volume)
			+ ", loop " + on(a.loop);
		buttom d = play.GetComponent<buttom>();
		if (d == null) {
			s += ", screen \"" + text("screen_" + side, "Label") + "\""
				+ ", play button " + play.GetComponent<buttonv2>().func + " [" + play.transform.FindChild("icon").GetComponent<UISprite>().spriteName + "]\n";
			continue;
		}
		string rows = "";
		for (int n = 0; n < d.audiogrid.transform.childCount; n++) {
			Color c = d.audiogrid.transform.GetChild(n).FindChild("Label").GetComponent<UILabel>().color;
			if (c.r != 0 || c.g != 0 || c.b != 0) rows += (rows == "" ? "" : " ") + n;
		}
		s += ", title \"" + text(d.tabloid.name, "title") + "\""
			+ ", play button " + d.func + " [" + d.target.spriteName + "], row " + (rows == "" ? "none" : rows)
			+ ", repeat " + on(d.repeat) + ", autonext " + on(d.autonext) + "\n";
	}
	AudioClip fired = GameObject.Find("player_fx").GetComponent<AudioSource>().lastOneShot;
	s += "fx: screen \"" + text("screen_fx", "Label") + "\""
		+ ", fired " + (fired == null ? "none" : fired.name) + "\n";
	change view = GameObject.Find("view").GetComponent<change>();
	s += "view: [" + view.target.spriteName + "]";
	foreach (GameObject w in view.buttons)
		s += ", " + w.name + " alpha " + num(w.GetComponent<UIWidget>().alpha) + " depth " + w.GetComponent<UIWidget>().depth;
	foreach (string e in errors) s += "\n" + e;
	return s;
}

/// <summary>
/// The text of the label that the named object holds as its child.
/// </summary>
public static string text(string name, string child) {
	return GameObject.Find(name).transform.FindChild(child).GetComponent<UILabel>().text;
}

static string num(float v) {
	return v.ToString("0.##", CultureInfo.InvariantCulture);
}

static string on(bool v) {
	return v ? "on" : "off";
}
}
