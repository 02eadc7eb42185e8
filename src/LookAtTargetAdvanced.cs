using UnityEngine;

// Plynnie obraca swoj obiekt w strone celu (kamera po strzale, kamera luzy)
public class LookAtTargetAdvanced : MonoBehaviour
{
	public Transform target;
	private static float SPEED = 8.0f;

	void LateUpdate()
	{
		turn(Mathf.Clamp01(SPEED * Time.deltaTime));
	}

	// Natychmiast patrzy na cel
	public void ForceUpdate()
	{
		turn(1.0f);
	}

	private void turn(float factor)
	{
		if(target == null)
		{
			return;
		}
		Vector3 dir = target.position - transform.position;
		if(dir.magnitude < 0.001f)
		{
			return;
		}
		Quaternion lookRotation = Quaternion.LookRotation(dir);
		transform.rotation = factor >= 1.0f ? lookRotation : Quaternion.Slerp(transform.rotation, lookRotation, factor);
	}
}
