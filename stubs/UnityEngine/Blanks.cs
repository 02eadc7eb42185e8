// Stand-in for the Unity engine: blank rendering, audio and animation. Nothing is drawn or played; the objects keep
// the values the game sets (Renderer, abstract as in Unity, and MeshRenderer; Material as a property bag, Texture,
// Camera with an orthographic or pinhole WorldToScreenPoint, Light, Flare, AudioSource, AudioClip, Animation, GUIStyle).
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

		public Color color { get { return colors["_Color"]; } set { SetColor("_Color", value); } }
		public Texture mainTexture
		{
			get { Texture v; return textures.TryGetValue("_MainTex", out v) ? v : null; }
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
	}

	public abstract class Renderer : Component
	{
		Material m_material;

		public bool enabled { get; set; } = true;

		// Made on first use, so the copies Instantiate makes of a prefab's renderer (never used) each get their own.
		public Material material
		{
			get
			{
				if (m_material == null) m_material = new Material();
				return m_material;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;

		// Pixels from the bottom-left of the (full-screen) view; z is the distance in front of the camera along its forward.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float cx = Screen.width * 0.5f, cy = Screen.height * 0.5f;
			if (orthographic)
			{
				float k = cy / orthographicSize;
				return new Vector3(cx + p.x * k, cy + p.y * k, p.z);
			}
			float f = cy / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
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

		/// <summary>
		/// Plays nothing, unlike Unity, where Play starts the source's clip.
		/// </summary>
		public void Play() { }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Plays nothing and returns nothing, while Unity's Animation.Play returns whether the clip
		/// could be played.
		/// </summary>
		public void Play(string animation) { }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
	}
}
