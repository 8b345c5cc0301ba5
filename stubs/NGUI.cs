// Small replacement for the NGUI widgets that the scripts in src/ use, written from their callers:
// sliders keep a value, widgets an alpha, depth and colour, sprites a name from their atlas and labels
// a text. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
	public int depth;
	public Color color = new Color(1, 1, 1);
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget {
	public string text;
}

public class UISlider : MonoBehaviour {
	public float value;
}

/// <summary>
/// Holds the names of its sprites; the sprites themselves are blank placeholders.
/// </summary>
public class UIAtlas {
	public List<string> sprites = new List<string>();

	/// <summary>
	/// The sprite of that name, or null when the atlas lacks it.
	/// </summary>
	public string GetSprite(string name) {
		return sprites.Contains(name) ? name : null;
	}
}
