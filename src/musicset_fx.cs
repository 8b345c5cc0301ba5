using UnityEngine;

/// <summary>
/// The effect pad's effects.
/// </summary>
public class musicset_fx : MonoBehaviour {
public AudioClip[] music_fx;
}
