// Stand-in for the Unity engine: blank rendering, audio and animation. Nothing is drawn or played; the objects keep
// the values the game sets (Renderer, Material as a property bag, Texture, Camera with a pinhole WorldToScreenPoint,
// Light, Flare, AudioSource, AudioClip, Animation, GUIStyle).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Flare : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		internal Material() { colors["_Color"] = Color.white; }
		internal Material(Material source)
		{
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0f; }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color v; return colors.TryGetValue(propertyName, out v) ? v : Color.clear; }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture v; return textures.TryGetValue(propertyName, out v) ? v : null; }
	}

	public class Renderer : Component
	{
		Material m_material;
		bool m_copyOnUse;

		public bool enabled { get; set; } = true;

		// Like Unity: a renderer copied by Instantiate gets its own copy of the material on first use.
		public Material material
		{
			get
			{
				if (m_material == null) m_material = new Material();
				else if (m_copyOnUse) m_material = new Material(m_material);
				m_copyOnUse = false;
				return m_material;
			}
			set { m_material = value; m_copyOnUse = false; }
		}

		internal override void AfterClone() { m_copyOnUse = true; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
		}

		// Pixels from the bottom-left of the screen; z is the distance in front of the camera along its forward.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect pr = pixelRect;
			float cx = pr.x + pr.width * 0.5f, cy = pr.y + pr.height * 0.5f;
			if (orthographic)
			{
				float k = pr.height * 0.5f / orthographicSize;
				return new Vector3(cx + p.x * k, cy + p.y * k, p.z);
			}
			float f = pr.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(cx + p.x / p.z * f, cy + p.y / p.z * f, p.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public Flare flare { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;

		public void Play() { }
	}

	public class Animation : Behaviour
	{
		public bool Play(string animation) { return true; }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		readonly GUIStyleState m_normal = new GUIStyleState();

		public GUIStyleState normal { get { return m_normal; } }
	}
}
