// Stands in for NGUI 2.x UISlicedSprite: a nine-sliced UISprite (nothing of its own is used).
using UnityEngine;

public class UISlicedSprite : UISprite
{
}
