// Stands in for NGUI 2.x UILabel: a text widget whose text is kept exactly as set.
using UnityEngine;

public class UILabel : UIWidget
{
	/// <summary>The label's text, returned exactly as it was set.</summary>
	public string text { get; set; } = "";
}
