// Stands in for NGUI 2.x UIWidget: the base the game's widgets share (alpha, color, MakePixelPerfect).
// Nothing is drawn; the values are kept so the game and the host can read them.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	/// <summary>Tint and alpha of the widget (setting it sets alpha too).</summary>
	public Color color { get; set; } = Color.white;

	/// <summary>Alpha of the widget (color.a).</summary>
	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>In NGUI resizes the widget to its pixel size; nothing is drawn here, so it does nothing.</summary>
	public void MakePixelPerfect ()
	{
	}
}
