// Stands in for NGUI 2.x UITexture: a widget that shows a whole texture; only the texture is kept.
using UnityEngine;

public class UITexture : UIWidget
{
	/// <summary>The texture shown.</summary>
	public Texture mainTexture { get; set; }
}
