// Stand-in for NGUI's UISprite (an asset-store UI library): a component that names the sprite it shows.
using UnityEngine;

public class UISprite : MonoBehaviour {

	public string spriteName;
}
