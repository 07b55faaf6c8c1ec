// Stand-in for NGUI's widgets UIWidget, UISprite, UILabel and UI2DSprite (state only: nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UISprite : UIWidget {
	public string spriteName;
	public void MakePixelPerfect(){}
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 16;
}

public class UI2DSprite : UIWidget {
	public float fillAmount = 1f;
}
