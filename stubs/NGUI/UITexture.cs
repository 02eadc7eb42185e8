// Stands in for NGUI 2.x UITexture: a widget that shows a whole texture; only the texture is kept.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture mTexture;

	/// <summary>The texture shown.</summary>
	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
