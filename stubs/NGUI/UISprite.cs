// Stands in for NGUI 2.x UISprite: an atlas sprite widget; only the sprite name is kept.
using UnityEngine;

public class UISprite : UIWidget
{
	/// <summary>Name of the atlas sprite shown.</summary>
	public string spriteName { get; set; } = "";
}
