// Stand-in for the GUI package the scripts use (not the package): the four controls they touch,
// as behaviours holding plain values. Nothing is drawn and nothing is clamped.
using UnityEngine;

public class dfPanel : MonoBehaviour {
	public float Opacity = 1;
}

public class dfTextbox : MonoBehaviour {
	public string Text = "";
}

public class dfLabel : MonoBehaviour {
	public Color BackgroundColor;
}

public class dfTextureSprite : MonoBehaviour {
	public Color Color;
}
