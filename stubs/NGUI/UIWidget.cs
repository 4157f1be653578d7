// Stand-in for the UI library (NGUI): UIWidget, UILabel and UISprite, the drawn widgets, reduced
// to the values the game's scripts read and write (color, alpha, width, text, sprite name).
// Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;

	// Alpha is the color's alpha, as in the real library.
	public float alpha {
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
}
