/*
 * Crossfades two audio players from this object's slider (0..1): each frame the side the fader
 * leans away from is scaled down linearly, while the other side plays at its own volume slider's
 * level. Start applies both volume sliders unscaled, and a double click recentres the fader so
 * both sides play at full level.
 */
using UnityEngine;

public class balance : MonoBehaviour {
private float val_left;
private float val_right;
private float val;

public GameObject volume_left;
public GameObject volume_right;
public GameObject player_left;
public GameObject player_right;

// Use this for initialization
void Start () {
	
	val_left = 1;
	val_right = 1;
	player_left.GetComponent<AudioSource>().volume = volume_left.GetComponent<UISlider>().value*val_left;
	player_right.GetComponent<AudioSource>().volume = volume_right.GetComponent<UISlider>().value*val_right;
	
}

// Update is called once per frame
void Update () {
	val = GetComponent<UISlider>().value;
	if (val>0.5f) {
		val_left  = 1 - val;
		val_right =     val - 0.5f;
	}
	else if (val<0.5f) {
		val_left = 0.5f - val;
		val_right = val;
	}
	else if (val==0.5f) {
		val_left=0.5f;
		val_right=0.5f;
	}
	// Doubling maps each half of the slider onto 0..1. For val 0.75 the left factor is (1 - 0.75)
	// * 2 = 0.5, and for val 0.25 the right factor is 0.25 * 2 = 0.5.
	val_left = val_left *2;
	val_right= val_right*2;
	// Only the side away from the fader is attenuated and the other keeps its volume slider value.
	// At exactly 0.5 both factors are 0.5 * 2 = 1.
	if (val<0.5f) {
		player_right.GetComponent<AudioSource>().volume = volume_right.GetComponent<UISlider>().value * val_right;
		player_left.GetComponent<AudioSource>().volume = volume_left.GetComponent<UISlider>().value ;
	}
	else if (val>0.5f){
		player_left.GetComponent<AudioSource>().volume = volume_left.GetComponent<UISlider>().value * val_left;
		player_right.GetComponent<AudioSource>().volume = volume_right.GetComponent<UISlider>().value;
	}
	else if (val==0.5f) {
		player_left.GetComponent<AudioSource>().volume = volume_left.GetComponent<UISlider>().value * val_left;
		player_right.GetComponent<AudioSource>().volume = volume_right.GetComponent<UISlider>().value * val_right;
	}
}

void OnDoubleClick (){
	
	// Setting the centre value makes the next Update restore both sides.
	GetComponent<UISlider>().value = 0.5f;
}
}
