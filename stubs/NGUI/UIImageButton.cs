// Stands in for NGUI 2.x UIImageButton: the sprite names a button shows per state (kept, not drawn).
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}
