/*
 * Controls two decks whose track indices and shared flags live in static fields of exg and whose
 * clips come from musicset playlists. The side field picks the deck, and every player, button and
 * screen is found by a fixed scene name. OnClick dispatches on func: play and pause toggle the
 * source, next and prev step the playlist or go through _repeat when the deck's isrepeat is set,
 * autonext flips exg.autonext, and repeat toggles looping. Update turns the end of a clip into a
 * next click. With autonext on, an advancing deck stays stopped and starts the other deck if it is
 * idle.
 */
using UnityEngine;

public class buttonv2 : MonoBehaviour {
public UISprite target;
public string playSprite;
public string pauseSprite;
/// <summary>
/// Role of the button: play, pause, next, prev, autonext or repeat. Update can set a play/pause
/// button to next.
/// </summary>
public string func;
/// <summary>
/// Either left or right, choosing which deck's scene objects are driven.
/// </summary>
public string side;
/// <summary>
/// Read from the deck's play_left or play_right instance, whichever button was clicked.
/// </summary>
public bool isrepeat;
public GameObject music;

/// <summary>
/// Advances the side's index with wrap-around and loads that clip at time 0. It then plays at once,
/// or with autonext leaves it stopped and starts the other deck if idle.
/// </summary>
void _next() {
	if (side=="left") {
		exg.cur_left++;
		// With 3 tracks, index 3 wraps to 0.
		if (exg.cur_left == music.GetComponent<musicset>().playlist_left.Length) {
				exg.cur_left = 0;
		}
		GameObject.Find("player_left").GetComponent<AudioSource>().Stop();
		GameObject.Find("player_left").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_left[exg.cur_left];		
		GameObject.Find("player_left").GetComponent<AudioSource>().time = 0;
		if (!exg.autonext) 
		{
			GameObject.Find("player_left").GetComponent<AudioSource>().Play();	
			GameObject.Find("play_left").GetComponent<buttonv2>().SetSprite(pauseSprite);
	        GameObject.Find("play_left").GetComponent<buttonv2>().func = "pause";	
		}
		else
		{
			// SendMessage runs the other deck's play button OnClick, acting as if it were clicked.
			if (!GameObject.Find("player_right").GetComponent<AudioSource>().isPlaying) 
				GameObject.Find("play_right").SendMessage("OnClick");
			// This deck's button shows play because its source stays stopped until it is started
			// again.
			GameObject.Find("play_left").GetComponent<buttonv2>().func = "play";
			GameObject.Find("play_left").GetComponent<buttonv2>().SetSprite(playSprite);	
		}				
	}
	else if (side=="right") {
		exg.cur_right++;
		if (exg.cur_right == music.GetComponent<musicset>().playlist_right.Length) {
				exg.cur_right = 0;
		}
		GameObject.Find("player_right").GetComponent<AudioSource>().Stop();
		GameObject.Find("player_right").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_right[exg.cur_right];		
		GameObject.Find("player_right").GetComponent<AudioSource>().time = 0;
		if (!exg.autonext) 
		{
			GameObject.Find("player_right").GetComponent<AudioSource>().Play();	
			GameObject.Find("play_right").GetComponent<buttonv2>().SetSprite(pauseSprite);
	        GameObject.Find("play_right").GetComponent<buttonv2>().func = "pause";	
		}
		else
		{
			if (!GameObject.Find("player_left").GetComponent<AudioSource>().isPlaying) 
				GameObject.Find("play_left").SendMessage("OnClick");		
			GameObject.Find("play_right").GetComponent<buttonv2>().func = "play";
			GameObject.Find("play_right").GetComponent<buttonv2>().SetSprite(playSprite);	
		}	
	}
}

/// <summary>
/// Works like _next stepping backwards; index 0 wraps to the last playlist entry.
/// </summary>
void _prev() {
	if (side=="left") {
		exg.cur_left--;
		if (exg.cur_left < 0) {
			exg.cur_left = (music.GetComponent<musicset>().playlist_left.Length-1);
		}
		GameObject.Find("player_left").GetComponent<AudioSource>().Stop();
		GameObject.Find("player_left").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_left[exg.cur_left];		
		GameObject.Find("player_left").GetComponent<AudioSource>().time = 0;
		if (!exg.autonext) 
		{
			GameObject.Find("player_left").GetComponent<AudioSource>().Play();	
			GameObject.Find("play_left").GetComponent<buttonv2>().SetSprite(pauseSprite);
			GameObject.Find("play_left").GetComponent<buttonv2>().func = "pause";	
		}
		else
		{
			if (!GameObject.Find("player_right").GetComponent<AudioSource>().isPlaying) 
				GameObject.Find("play_right").SendMessage("OnClick");
			GameObject.Find("play_left").GetComponent<buttonv2>().func = "play";
			GameObject.Find("play_left").GetComponent<buttonv2>().SetSprite(playSprite);	
		}		
	}
	else if (side=="right") {
		exg.cur_right--;
		if (exg.cur_right < 0) {
			exg.cur_right = (music.GetComponent<musicset>().playlist_right.Length-1);
		}
		GameObject.Find("player_right").GetComponent<AudioSource>().Stop();
		GameObject.Find("player_right").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_right[exg.cur_right];		
		GameObject.Find("player_right").GetComponent<AudioSource>().time = 0;
		if (!exg.autonext) 
		{
			GameObject.Find("player_right").GetComponent<AudioSource>().Play();	
			GameObject.Find("play_right").GetComponent<buttonv2>().SetSprite(pauseSprite);
			GameObject.Find("play_right").GetComponent<buttonv2>().func = "pause";	
		}
		else
		{
			if (!GameObject.Find("player_left").GetComponent<AudioSource>().isPlaying) 
				GameObject.Find("play_left").SendMessage("OnClick");		
			GameObject.Find("play_right").GetComponent<buttonv2>().func = "play";
			GameObject.Find("play_right").GetComponent<buttonv2>().SetSprite(playSprite);	
		}
	}
}

/// <summary>
/// Resumes the side's source from its current time. OnClick updates func and the sprite.
/// </summary>
void _play() {
	if (side=="left") {
		GameObject.Find("player_left").GetComponent<AudioSource>().Play();	
	}
	else if (side=="right") {
		GameObject.Find("player_right").GetComponent<AudioSource>().Play();	
	}
}


/// <summary>
/// Pauses the side's source so a later Play resumes from the same time.
/// </summary>
void _pause() {
	if (side=="left") {
		GameObject.Find("player_left").GetComponent<AudioSource>().Pause();	
	}
	else if (side=="right") {
		GameObject.Find("player_right").GetComponent<AudioSource>().Pause();	
	}
}

/// <summary>
/// Reached from next or prev when the deck's play button has isrepeat set. It first puts that play
/// button in the pause state.
/// </summary>
void _repeat() 
{
	if (side=="left") {
		GameObject.Find("play_left").GetComponent<buttonv2>().func = "pause";	
	}
	else if (side=="right") {
		GameObject.Find("play_right").GetComponent<buttonv2>().func = "pause";	
	}
	
	// With autonext on, the deck advances despite repeat, stays stopped showing play, and starts
	// the other deck if that deck is idle.
	if (exg.autonext) {
		//автовоспроизведение
		if (side=="left") {
			GameObject.Find("player_left").GetComponent<AudioSource>().Stop();
			exg.cur_left++;
			if (exg.cur_left == music.GetComponent<musicset>().playlist_left.Length) {
					exg.cur_left = 0;
			}
			GameObject.Find("player_left").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_left[exg.cur_left];		
			GameObject.Find("player_left").GetComponent<AudioSource>().time = 0;
			GameObject.Find("play_left").GetComponent<buttonv2>().func = "play";
			GameObject.Find("play_left").GetComponent<buttonv2>().SetSprite(playSprite);	
			if (!GameObject.Find("player_right").GetComponent<AudioSource>().isPlaying)
				GameObject.Find("play_right").SendMessage("OnClick");
		}
		else if (side=="right") {
			GameObject.Find("player_right").GetComponent<AudioSource>().Stop();
			exg.cur_right++;
			if (exg.cur_right == music.GetComponent<musicset>().playlist_right.Length) {
					exg.cur_right = 0;
			}
			GameObject.Find("player_right").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_right[exg.cur_right];		
			GameObject.Find("player_right").GetComponent<AudioSource>().time = 0;
			GameObject.Find("play_right").GetComponent<buttonv2>().func = "play";
			GameObject.Find("play_right").GetComponent<buttonv2>().SetSprite(playSprite);	
			if (!GameObject.Find("player_left").GetComponent<AudioSource>().isPlaying)
				GameObject.Find("play_left").SendMessage("OnClick");
		}

	}
	else
	{
	// Without autonext the current func decides. The index moves, the new clip restarts, and the
	// play button shows pause.
	if (func=="next") {
	// ручное переключение
		if (side=="left") {
			exg.cur_left++;
			if (exg.cur_left == music.GetComponent<musicset>().playlist_left.Length) {
					exg.cur_left = 0;
			}
			GameObject.Find("player_left").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_left[exg.cur_left];	
			GameObject.Find("player_left").GetComponent<AudioSource>().Stop();
			GameObject.Find("player_left").GetComponent<AudioSource>().Play();	
			GameObject.Find("play_left").GetComponent<buttonv2>().SetSprite(pauseSprite);
		}
		else if (side=="right") {
			exg.cur_right++;
			if (exg.cur_right == music.GetComponent<musicset>().playlist_right.Length) {
					exg.cur_right = 0;
			}
			GameObject.Find("player_right").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_right[exg.cur_right];	
			GameObject.Find("player_right").GetComponent<AudioSource>().Stop();
			GameObject.Find("player_right").GetComponent<AudioSource>().Play();	
			GameObject.Find("play_right").GetComponent<buttonv2>().SetSprite(pauseSprite);		

		}
	}
		else if (func=="prev") {
	// ручное переключение
		if (side=="left") {
			exg.cur_left--;
			if (exg.cur_left < 0) {
				exg.cur_left = (music.GetComponent<musicset>().playlist_left.Length-1);
			}
			GameObject.Find("player_left").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_left[exg.cur_left];		
			GameObject.Find("player_left").GetComponent<AudioSource>().Stop();
			GameObject.Find("player_left").GetComponent<AudioSource>().Play();
			GameObject.Find("play_left").GetComponent<buttonv2>().SetSprite(pauseSprite);	

		}
		else if (side=="right") {
			exg.cur_right--;
			if (exg.cur_right < 0) {
				exg.cur_right = (music.GetComponent<musicset>().playlist_right.Length-1);
			}
			GameObject.Find("player_right").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_right[exg.cur_right];		
			GameObject.Find("player_right").GetComponent<AudioSource>().Stop();
			GameObject.Find("player_right").GetComponent<AudioSource>().Play();	
			GameObject.Find("play_right").GetComponent<buttonv2>().SetSprite(pauseSprite);		

		}
	
	}
	}
}


// Use this for initialization
void Start () {
	// Loads the clip at the side's current exg index.
	if (side=="left") {
		GameObject.Find("player_left").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_left[exg.cur_left];
	}
	else if (side=="right") {
		GameObject.Find("player_right").GetComponent<AudioSource>().clip = music.GetComponent<musicset>().playlist_right[exg.cur_right];
	}
}

void OnClick ()
{
	
	// Repeat state comes from the deck's play button, so next and prev buttons honour it too.
	bool repeat = false;
	if (side=="left") {
		repeat = GameObject.Find("play_left").GetComponent<buttonv2>().isrepeat;	
	}
	else if (side=="right") {
		repeat = GameObject.Find("play_right").GetComponent<buttonv2>().isrepeat;	
	}

	if (func=="play") 
	{
		_play();
		SetSprite(pauseSprite);	
		func="pause";
	}
	else
	if (func=="pause") 
	{
		_pause();
		SetSprite(playSprite);	
		func="play";
	}
	else
	if (func=="next") 
	{
		// Next and prev both go through _repeat when repeat is on.
		if (!repeat)
			_next();
		else
			_repeat();
	}
	else		if (func=="prev") 
	{
		if (!repeat)
			_prev();
		else
			_repeat();
	}
	else
	if (func=="autonext") {
		// The sprite becomes pause when autonext is turned off and play when it is turned on.
		if (exg.autonext) 
		{
			exg.autonext = !exg.autonext;
		SetSprite(pauseSprite);	
		}
		else	{
			exg.autonext = !exg.autonext;
			SetSprite(playSprite);	
		}
	}
	else
	if (func=="repeat") {
		if (side=="left") {
			// Colour is chosen before the flag flips: turning repeat on greys the button to
			// 169,169,169, and turning it off restores white.
			if (GameObject.Find("play_left").GetComponent<buttonv2>().isrepeat)
				target.color = new Color32(255,255,255,255);	
			else
				target.color = new Color32(169,169,169,255);	
				
			GameObject.Find("play_left").GetComponent<buttonv2>().isrepeat = !GameObject.Find("play_left").GetComponent<buttonv2>().isrepeat;
			// The source's loop follows isrepeat, so a repeating track wraps inside the
			// AudioSource.
			GameObject.Find("player_left").GetComponent<AudioSource>().loop= GameObject.Find("play_left").GetComponent<buttonv2>().isrepeat;					
		}
		else if (side=="right") {
			if (GameObject.Find("play_right").GetComponent<buttonv2>().isrepeat)
				target.color = new Color32(255,255,255,255);	
			else
				target.color = new Color32(169,169,169,255);	

			GameObject.Find("play_right").GetComponent<buttonv2>().isrepeat =!GameObject.Find("play_right").GetComponent<buttonv2>().isrepeat;
			GameObject.Find("player_right").GetComponent<AudioSource>().loop=GameObject.Find("play_right").GetComponent<buttonv2>().isrepeat;					
		}
	}
	

}

// Update is called once per frame
void Update () {

	// Within 0.2 s of the clip's end a play/pause button becomes a next button and clicks itself,
	// so a 180 s clip triggers at 179.8 s. Nothing happens while exg.isscratch is set.
	if ((func == "play")||(func == "pause")) //продолжение воспроизведения
	{
		if (!exg.isscratch)
		{
			if (side=="left") {
				if (GameObject.Find("player_left").GetComponent<AudioSource>().time >= GameObject.Find("player_left").GetComponent<AudioSource>().clip.length -0.2f) {
					func = "next";
					SendMessage("OnClick");
				}
			}
			else
			if (side=="right") {
				if (GameObject.Find("player_right").GetComponent<AudioSource>().time >= GameObject.Find("player_right").GetComponent<AudioSource>().clip.length -0.2f) {
					func = "next";
					SendMessage("OnClick");
				}
			}
		}
	}
	//обновление названия трека на экране
	if (side=="left") {
		// The screen label is refreshed every frame from the current clip name, for buttons of any
		// role.
		GameObject.Find("screen_left").transform.FindChild("Label").GetComponent<UILabel>().text = GameObject.Find("player_left").GetComponent<AudioSource>().clip.name;
	}
	else
	if (side=="right") {
		GameObject.Find("screen_right").transform.FindChild("Label").GetComponent<UILabel>().text = GameObject.Find("player_right").GetComponent<AudioSource>().clip.name;
	}
}


	/// <summary>
	/// Autonext buttons change their target sprite, and every other role changes its child named
	/// icon. Both skip when the atlas or the sprite is missing.
	/// </summary>
	void SetSprite(string sprite)
	{
	if (func == "autonext") {
		if (target.atlas == null || target.atlas.GetSprite(sprite) == null) return;
		target.spriteName = sprite;
		}
		else {
			if (transform.FindChild("icon").GetComponent<UISprite>().atlas == null || transform.FindChild("icon").GetComponent<UISprite>().atlas.GetSprite(sprite) == null) return;
			transform.FindChild("icon").GetComponent<UISprite>().spriteName = sprite;
		}
		
	}
}
