// Stands in for NGUI 2.x UIButton (hover/press colour feedback): the game only fetches it, so it has no members.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
