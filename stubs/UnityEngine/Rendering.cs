// Stand-in for the Unity engine's renderer, sound and camera components. Nothing is drawn or
// played: each holds its values (and, for AudioSource, what was last asked of it) so that the
// scripts run and a test can read them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Blank placeholder for a sprite asset.</summary>
	public class Sprite : Object
	{
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>Blank placeholder for a sound asset.</summary>
	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
		/// <summary>
		/// Both give the one material here, whereas Unity's material gives the renderer its own
		/// copy, so changes made through it leave the shared one alone.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		/// <summary>
		/// A box at the position with the scale as its size, unlike Unity, whose bounds enclose the
		/// sprite or mesh drawn.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>
		/// Here only enabled and active, while Unity also needs some camera to see it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class MeshRenderer : Renderer { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public FontStyle fontStyle;
		public Font font;
	}

	/// <summary>Holds its clip and volume and what it was asked to play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop, mute, playOnAwake;
		public bool isPlaying { get; private set; }
		public AudioClip LastPlayed { get; private set; }
		public int PlayCount { get; private set; }
		public void Play() { isPlaying = true; LastPlayed = clip; PlayCount++; }
		/// <summary>
		/// The delay is ignored and play starts at once, unlike Unity.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip c) { LastPlayed = c; PlayCount++; }
		/// <summary>
		/// The volume scale is ignored, unlike Unity.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
	}

	/// <summary>Holds its settings; no particle is made.</summary>
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant, constantMin, constantMax;
			public ParticleSystemCurveMode mode;
			public MinMaxCurve(float constant) { this.constant = constant; constantMin = constantMax = constant; mode = ParticleSystemCurveMode.Constant; }
			public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; mode = ParticleSystemCurveMode.TwoConstants; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}
		public struct VelocityOverLifetimeModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.velocityEnabled; } set { system.velocityEnabled = value; } }
			public MinMaxCurve x { get { return system.velocityX; } set { system.velocityX = value; } }
			public MinMaxCurve y { get { return system.velocityY; } set { system.velocityY = value; } }
		}
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
		}
		internal bool velocityEnabled, emissionEnabled = true;
		internal MinMaxCurve velocityX, velocityY;
		public float startLifetime = 1;
		public Color startColor = Color.white;
		public float gravityModifier;
		public bool isPlaying { get; private set; }
		public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { system = this }; } }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;
		public Color backgroundColor;
		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 16f / 9f; } }

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		/// <summary>
		/// Always the orthographic mapping, whatever orthographic holds; Unity projects in
		/// perspective when it is false.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
	}
}
