// Stand-in for 2D Toolkit's tk2dSprite (state only: the sprite's name is kept, nothing is drawn).
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName;
	public void SetSprite(string name){ spriteName = name; }
}
