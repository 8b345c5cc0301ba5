/*
 * Toggles between two views on each click. All buttons but the last are shown with alpha 1 and
 * depth 0 while the last is hidden with alpha 0 and depth -1, and the reverse. The target sprite
 * shows menu or player to match.
 */
using UnityEngine;

public class change : MonoBehaviour {
public UISprite target;
public string menu;
public string player;
/// <summary>
/// The last element is the counterpart of all others, so the loops stop one short of it.
/// </summary>
public GameObject[] buttons = new GameObject[6];
private int i;
/// <summary>
/// Starts true, so the first click hides the leading buttons and shows the last.
/// </summary>
private bool active = true;

// Use this for initialization
void Start () {
	
}

// Update is called once per frame
void Update () {
	
}

void OnClick () {
	active=!active;
	if (active) 
	{
		i = 0;
		while (i<buttons.Length-1) {
			buttons[i].GetComponent<UIWidget>().alpha = 1;
			buttons[i].GetComponent<UIWidget>().depth = 0;
			i++;
		}
		buttons[buttons.Length-1].GetComponent<UIWidget>().alpha = 0;
		buttons[buttons.Length-1].GetComponent<UIWidget>().depth = -1;
	}
	else
	{
		i = 0;
		while (i<buttons.Length-1) {
			buttons[i].GetComponent<UIWidget>().alpha = 0;
			buttons[i].GetComponent<UIWidget>().depth = -1;
			i++;
		}
		buttons[buttons.Length-1].GetComponent<UIWidget>().alpha = 1;
		buttons[buttons.Length-1].GetComponent<UIWidget>().depth = 0;
	}
	
	if (!active) 
	{
		SetSprite(player);
	}
	else
	{
		SetSprite(menu);
	}
}

void SetSprite(string sprite)
	{
		if (target.atlas == null || target.atlas.GetSprite(sprite) == null) return;
		target.spriteName = sprite;
	}
}
