/*
 * Drives one deck of a two-deck player whose playlist is the children of audiogrid, each child
 * carrying an AudioSource clip and a Label. The component on play holds the deck's index and
 * flags, so every action reads and writes them there. The output AudioSource is looked up by the
 * name in player on each use. Play/pause buttons poll in Update: near a clip's end they either
 * advance and restart on the same deck or, with autonext on, hand the turn to the other deck,
 * whose next Update loads and starts its following track.
 */
using UnityEngine;

/// <summary>
/// Deck button whose behaviour is picked by func. Shared deck state (index single, repeat,
/// autonext, canhandover, takeover) lives on the component referenced by play, so all buttons of a
/// deck must point to the same one.
/// </summary>
public class buttom : MonoBehaviour {
public UISprite target;
public string playSprite;
public string pauseSprite;
public GameObject audiogrid;
public GameObject play;
public GameObject tabloid;
/// <summary>
/// Role of the button: play, pause, repeat, next, prev or autonext. A play button flips between
/// play and pause as it is clicked.
/// </summary>
public string func;
/// <summary>
/// Scene name of the object whose AudioSource this deck plays through, found with GameObject.Find
/// each time.
/// </summary>
public string player;
/// <summary>
/// Scene name of the slider whose value, as a fraction of the clip length, sets where play starts.
/// </summary>
public string control;
public bool repeat;
public bool autonext;
/// <summary>
/// Current playlist index, used through the play object's instance.
/// </summary>
public int single;
/// <summary>
/// Raised by the other deck's nextplayer and cleared after this deck starts its next track in
/// Update.
/// </summary>
private bool takeover;
private bool canhandover = true;
/// <summary>
/// Advances the shared index with wrap-around: with 4 items, index 3 becomes 0.
/// </summary>
void nextsingle() {
	if (play.GetComponent<buttom>().single<audiogrid.transform.childCount-1) {
		play.GetComponent<buttom>().single++;
	}
	else {
		play.GetComponent<buttom>().single = 0;
	}
}

/// <summary>
/// Steps the shared index back, wrapping 0 to the last child index.
/// </summary>
void prevsingle() {
	if (play.GetComponent<buttom>().single>0) {
		play.GetComponent<buttom>().single--;
	}
	else {
		play.GetComponent<buttom>().single = audiogrid.transform.childCount-1;
	}
}

// Use this for initialization
void Start () {
	// Resets the shared index to the first item. Play and pause buttons also preload that item's
	// clip into the player.
	play.GetComponent<buttom>().single = 0;
	if ((func=="play")||(func=="pause"))
		GameObject.Find(player).GetComponent<AudioSource>().clip = audiogrid.transform.GetChild(play.GetComponent<buttom>().single).GetComponent<AudioSource>().clip;
}

void bbb (){
}

/// <summary>
/// Hands playback to the other deck by raising its takeover flag, which its Update acts on.
/// canhandover is cleared here and set there, so only the deck holding it can hand over.
/// </summary>
void nextplayer () {
	if ((transform.name=="play_left")&&(play.GetComponent<buttom>().canhandover)) {
		GameObject.Find("play_right").GetComponent<buttom>().takeover=true;
		GameObject.Find("play_left").GetComponent<buttom>().takeover=false;
		GameObject.Find("play_right").GetComponent<buttom>().canhandover=true;
		play.GetComponent<buttom>().canhandover=!play.GetComponent<buttom>().canhandover;
		// This deck's button returns to the play state because its track has ended.
		func="play";
	  SetSprite(playSprite);
	}
	else if ((transform.name=="play_right")&&(play.GetComponent<buttom>().canhandover)) {
		GameObject.Find("play_right").GetComponent<buttom>().takeover=false;
	  GameObject.Find("play_left").GetComponent<buttom>().takeover=true;
		GameObject.Find("play_left").GetComponent<buttom>().canhandover=true;
		play.GetComponent<buttom>().canhandover=!play.GetComponent<buttom>().canhandover;
		func="play";
	SetSprite(playSprite);
	}
}


// Update is called once per frame
void Update () {
	// Only play and pause buttons poll playback. Other roles do nothing per frame.
	if ((func=="play")||(func=="pause")) {
		if (play.GetComponent<buttom>().autonext) {
			// A takeover from the other deck unhighlights the old item and advances unless repeat
			// is on. It then restarts from 0, highlights the new item, and switches this button to
			// pause.
			if (takeover) {	
				audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(0,0,0);
				if (!play.GetComponent<buttom>().repeat)
					nextsingle();
				GameObject.Find(player).GetComponent<AudioSource>().clip = audiogrid.transform.GetChild(play.GetComponent<buttom>().single).GetComponent<AudioSource>().clip;
				GameObject.Find(player).GetComponent<AudioSource>().time = 0;
				GameObject.Find(player).GetComponent<AudioSource>().Play();			
				audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(255,255,255);
		        tabloid.transform.FindChild("title").GetComponent<UILabel>().text = GameObject.Find(player).GetComponent<AudioSource>().clip.name;

				play.GetComponent<buttom>().takeover=false;
				func="pause";
				SetSprite(pauseSprite);					
			}				
			else {
				// A clip within 0.1 s of its end counts as finished. A 60 s clip triggers at 59.9
				// s.
				if (GameObject.Find(player).GetComponent<AudioSource>().time>=GameObject.Find(player).GetComponent<AudioSource>().clip.length-0.1f) {
					nextplayer();
				}
			}
		}
		else	{
			// Without autonext the deck continues by itself. With repeat on the same index
			// replays; otherwise the next item plays, wrapping after the last.
			if (GameObject.Find(player).GetComponent<AudioSource>().time>=GameObject.Find(player).GetComponent<AudioSource>().clip.length-0.1f) {
				audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(0,0,0);
				if (!play.GetComponent<buttom>().repeat)
					nextsingle();
				GameObject.Find(player).GetComponent<AudioSource>().clip = audiogrid.transform.GetChild(play.GetComponent<buttom>().single).GetComponent<AudioSource>().clip;
				GameObject.Find(player).GetComponent<AudioSource>().time = 0;
				GameObject.Find(player).GetComponent<AudioSource>().Play();			
				audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(255,255,255);
			    tabloid.transform.FindChild("title").GetComponent<UILabel>().text = GameObject.Find(player).GetComponent<AudioSource>().clip.name;


			}
		}
	}	
}


void OnClick () {
if (func=="play") {
	// Start position is the control slider's fraction of the clip: value 0.5 on a 200 s clip
	// starts at 100 s.
	GameObject.Find(player).GetComponent<AudioSource>().time = GameObject.Find(control).GetComponent<UISlider>().value*GameObject.Find(player).GetComponent<AudioSource>().clip.length;
	GameObject.Find(player).GetComponent<AudioSource>().Play();			
	
	audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(255,255,255);
	
	tabloid.transform.FindChild("title").GetComponent<UILabel>().text = GameObject.Find(player).GetComponent<AudioSource>().clip.name;
	
	// Switching func makes the next click on this same button pause.
	func="pause";
	SetSprite(pauseSprite);
	}
else if (func=="pause")
	{
		GameObject.Find(player).GetComponent<AudioSource>().Pause();
		func="play";
		SetSprite(playSprite);
	}
	
	else if (func=="repeat") {
		// Repeat lives on the play component, so the deck's Update sees the change. The sprite
		// pair shows on or off.
		play.GetComponent<buttom>().repeat = !play.GetComponent<buttom>().repeat;
		if (play.GetComponent<buttom>().repeat)
		SetSprite(playSprite);	
		else SetSprite(pauseSprite);	
	}
	
	
	else if (func=="next") 
	{
		// The old item's label is recoloured before the index moves. The new clip then starts from
		// 0 and its label is highlighted.
		audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(0,0,0);
		nextsingle();
		GameObject.Find(player).GetComponent<AudioSource>().clip = audiogrid.transform.GetChild(play.GetComponent<buttom>().single).GetComponent<AudioSource>().clip;
		GameObject.Find(player).GetComponent<AudioSource>().time = 0;
		GameObject.Find(player).GetComponent<AudioSource>().Play();	
		
		audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(255,255,255);
				
	    tabloid.transform.FindChild("title").GetComponent<UILabel>().text = GameObject.Find(player).GetComponent<AudioSource>().clip.name;
	}
	else if (func=="prev") 
	{
		audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(0,0,0);
		prevsingle();
		GameObject.Find(player).GetComponent<AudioSource>().clip = audiogrid.transform.GetChild(play.GetComponent<buttom>().single).GetComponent<AudioSource>().clip;
		GameObject.Find(player).GetComponent<AudioSource>().time = 0;
		GameObject.Find(player).GetComponent<AudioSource>().Play();			
		
		audiogrid.transform.GetChild(play.GetComponent<buttom>().single).FindChild("Label").GetComponent<UILabel>().color = new Color(255,255,255);
		
		tabloid.transform.FindChild("title").GetComponent<UILabel>().text = GameObject.Find(player).GetComponent<AudioSource>().clip.name;
	}
	
	  else if (func=="autonext") 
	{
		// Autonext is flipped on both decks' play buttons together, and the sprite follows the
		// right deck's value.
		GameObject.Find("play_right").GetComponent<buttom>().autonext =!GameObject.Find("play_right").GetComponent<buttom>().autonext;
		GameObject.Find("play_left").GetComponent<buttom>().autonext =!GameObject.Find("play_left").GetComponent<buttom>().autonext;
		if (GameObject.Find("play_right").GetComponent<buttom>().autonext)
		SetSprite(playSprite);	
		else SetSprite(pauseSprite);	
	}
}
	/// <summary>
	/// Leaves the sprite unchanged when the atlas or the named sprite is missing.
	/// </summary>
	void SetSprite(string sprite)
	{
		if (target.atlas == null || target.atlas.GetSprite(sprite) == null) return;
		target.spriteName = sprite;
	}
}
