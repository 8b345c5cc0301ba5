using UnityEngine;

/// <summary>
/// State shared by all buttons: the v2 decks' and the effect pad's current indices, and the v2 modes.
/// </summary>
public class exg : MonoBehaviour {
public static int cur_left;
public static int cur_right;
public static int cur_fx;
public static bool autonext;
public static bool isscratch;
}
