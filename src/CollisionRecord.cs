using UnityEngine;

// Jedno zderzenie w czasie ruchu bil (zbierane przez TurnController, oceniane przez GameController)
public class CollisionRecord
{
	public GameObject object1;
	public GameObject object2;
	public float collisionTime;
}
