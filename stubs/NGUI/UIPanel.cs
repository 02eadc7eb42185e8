// Stands in for NGUI 2.x UIPanel: the widget container; enabled and the clip range (scroll state) are kept.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	/// <summary>Clipping rectangle in the panel's local space: centre x, centre y, width, height.</summary>
	public Vector4 clipRange { get; set; } = new Vector4(0f, 0f, 600f, 200f);
}
