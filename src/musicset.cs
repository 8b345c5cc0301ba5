using UnityEngine;

/// <summary>
/// The v2 decks' tracks, one playlist a deck.
/// </summary>
public class musicset : MonoBehaviour {
public AudioClip[] playlist_left;
public AudioClip[] playlist_right;
}
