/*
 * Cycles through the music_fx clips of musicset_fx for one effects player, keeping the selected
 * index in the static exg.cur_fx. The next and prev actions step that index with wrap-around, load
 * the clip and show "FX n" on the screen_fx label. The play action fires the current clip once.
 */
using UnityEngine;

public class button_fx : MonoBehaviour {
public GameObject music;
public GameObject player;
public string func;
// Use this for initialization
void Start () {
	// The starting clip is whatever exg.cur_fx already holds.
	player.GetComponent<AudioSource>().clip = music.GetComponent<musicset_fx>().music_fx[exg.cur_fx];		
	GameObject.Find("screen_fx").transform.FindChild("Label").GetComponent<UILabel>().text = "FX "+exg.cur_fx.ToString();
	
}

void OnClick () {
	if (func=="next") {
		exg.cur_fx++;
		// Wraps after the last clip: with 5 clips, index 5 becomes 0.
		if (exg.cur_fx == music.GetComponent<musicset_fx>().music_fx.Length) {
			exg.cur_fx = 0;
		}
		player.GetComponent<AudioSource>().clip = music.GetComponent<musicset_fx>().music_fx[exg.cur_fx];	
		GameObject.Find("screen_fx").transform.FindChild("Label").GetComponent<UILabel>().text = "FX "+exg.cur_fx.ToString();
	}
	else if (func=="prev") {
		exg.cur_fx--;
		// Stepping back from 0 lands on the last clip, Length - 1.
		if (exg.cur_fx < 0) {
			exg.cur_fx = (music.GetComponent<musicset_fx>().music_fx.Length-1);
		}
		player.GetComponent<AudioSource>().clip = music.GetComponent<musicset_fx>().music_fx[exg.cur_fx];	
		GameObject.Find("screen_fx").transform.FindChild("Label").GetComponent<UILabel>().text = "FX "+exg.cur_fx.ToString();
	}
	else if (func=="play") {
		// Stop halts the source, then PlayOneShot plays the current clip once.
		player.GetComponent<AudioSource>().Stop();
		player.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<AudioSource>().clip);
		player.GetComponent<AudioSource>().clip = music.GetComponent<musicset_fx>().music_fx[exg.cur_fx];	
		GameObject.Find("screen_fx").transform.FindChild("Label").GetComponent<UILabel>().text = "FX "+exg.cur_fx.ToString();
	}

}

// Update is called once per frame
void Update () {
	
}
}
