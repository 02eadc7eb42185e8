using UnityEngine;

// Animacja pojedynczego elementu GUI: wsuwa go na ekran (pozycja pokazania) i wysuwa poza ekran.
// Czas liczony niezaleznie od Time.timeScale (GUI dziala tez w pauzie). Element startuje schowany,
// a schowany nie przyjmuje klikniec (collider wylaczony).
public class GUIAnimation : MonoBehaviour
{
	private static float DURATION = 0.3f;
	// Przesuniecie schowanego elementu wzgledem pozycji pokazania; zero = poza ekran, w strone najblizszej krawedzi.
	public Vector3 hideOffset = Vector3.zero;

	private Vector3 showPosition;
	private Vector3 placedAt;
	private bool show;
	private float factor;		// 0 = schowany, 1 = pokazany
	private float lastTime;
	private bool ready;

	void Start()
	{
		prepare();
	}

	// Pozycje bierzemy dopiero w Start (lub przy pierwszym uzyciu), gdy wszystkie Awake juz ustawily elementy.
	private void prepare()
	{
		if (ready)
		{
			return;
		}
		ready = true;
		showPosition = transform.localPosition;
		placedAt = showPosition;
		lastTime = Time.realtimeSinceStartup;
		if (hideOffset == Vector3.zero)
		{
			float far = Screen.width + Screen.height;
			if (Mathf.Abs(showPosition.x) > Mathf.Abs(showPosition.y))
			{
				hideOffset = new Vector3(showPosition.x < 0f ? -far : far, 0f, 0f);
			}
			else
			{
				hideOffset = new Vector3(0f, showPosition.y > 0f ? far : -far, 0f);
			}
		}
		turnCollider(show);
	}

	public bool Show
	{
		get { return show; }
	}

	public void showGUI(bool show)
	{
		prepare();
		this.show = show;
		lastTime = Time.realtimeSinceStartup;
		turnCollider(show);
	}

	// Nowa pozycja pokazania; wywolujacy podaje ja wzgledem obecnego miejsca elementu
	// (SliderThumb podaje biezaca pozycje i zaraz sam przesuwa element).
	public void setNewShowPosition(Vector3 position)
	{
		prepare();
		showPosition = position;
		placedAt = transform.localPosition;
	}

	void LateUpdate()
	{
		if (!ready)
		{
			return;
		}
		// Ktos inny przesunal element (np. SliderThumb) - przesuwamy o tyle samo pozycje pokazania.
		Vector3 moved = transform.localPosition - placedAt;
		if (moved.magnitude > 0.001f)
		{
			showPosition += moved;
		}

		float now = Time.realtimeSinceStartup;
		float step = (now - lastTime) / DURATION;
		lastTime = now;
		if (show)
		{
			factor = factor + step > 1f ? 1f : factor + step;
		}
		else
		{
			factor = factor - step < 0f ? 0f : factor - step;
		}

		float eased = factor * factor * (3f - 2f * factor);
		placedAt = showPosition + hideOffset * (1f - eased);
		transform.localPosition = placedAt;
	}

	private void turnCollider(bool on)
	{
		if (collider != null)
		{
			collider.enabled = on;
		}
	}
}
