// Helpers for the scene builders: the objects that the engine would load from a scene file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>Marks a builder method as the scene of that name.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class SceneAttribute : Attribute
	{
		public readonly string Name;
		public SceneAttribute(string name) { Name = name; }
	}

	public static partial class Scenes
	{
		/// <summary>Extra words that `show` prints after an object, such as the player's HP.</summary>
		public static readonly List<Func<Transform, string>> Describers = new List<Func<Transform, string>>();

		public static void RegisterAll()
		{
			foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				foreach (SceneAttribute scene in m.GetCustomAttributes<SceneAttribute>())
					Engine.RegisterScene(scene.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
		}
	}

	public static class Build
	{
		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		public static GameObject Inactive(string name, Transform parent = null, float x = 0, float y = 0)
		{
			GameObject go = Obj(name, parent, x, y);
			go.SetActive(false);
			return go;
		}

		public static TextMesh Label(string name, Transform parent, string text = "", float x = 0, float y = 0)
		{
			TextMesh mesh = Obj(name, parent, x, y).AddComponent<TextMesh>();
			mesh.text = text;
			return mesh;
		}

		/// <summary>A sprite with a blank placeholder image.</summary>
		public static SpriteRenderer Picture(string name, Transform parent, float alpha = 1, float x = 0, float y = 0)
		{
			SpriteRenderer sprite = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
			sprite.sprite = new Sprite(name);
			sprite.color = new Color(1, 1, 1, alpha);
			return sprite;
		}

		public static AudioClip[] Clips(string name, int count)
		{
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + i);
			return clips;
		}

		public static Sprite[] Sprites(string name, int count)
		{
			Sprite[] sprites = new Sprite[count];
			for (int i = 0; i < count; i++) sprites[i] = new Sprite(name + i);
			return sprites;
		}

		/// <summary>The GlobalVar object kept across scenes, made with the text data the first time.</summary>
		public static GlobalVar Global()
		{
			GameObject found = GameObject.Find("GlobalVar");
			if (found != null) return found.GetComponent<GlobalVar>();
			GameObject go = Obj("GlobalVar");
			Language language = go.AddComponent<Language>();
			JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Language.json")), language);
			return go.AddComponent<GlobalVar>();
		}

		/// <summary>The main camera with its music source and GameSystem, the texts of the chosen language.</summary>
		public static Transform MainCamera(float x = 0, float y = 0)
		{
			GameObject cam = Obj("Main Camera", null, x, y);
			cam.transform.localPosition = new Vector3(x, y, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>().clip = new AudioClip("Music");
			Obj("GameSystem", cam.transform).AddComponent<GameSystem>();
			return cam.transform;
		}

		/// <summary>A prefab of the scene: an active object kept under the scene's inactive "Prefabs"
		/// holder, so it does not run itself while its copies (Instantiate) do.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject holder = null;
			foreach (GameObject root in Engine.Roots())
				if (root.name == "Prefabs" && !root.activeSelf) holder = root;
			if (holder == null) holder = Inactive("Prefabs");
			return Obj(name, holder.transform);
		}

		/// <summary>The object that plays the menu sounds by index.</summary>
		public static GameObject MenuSound(Transform parent = null)
		{
			GameObject go = Obj("MenuSoundEffect", parent);
			go.AddComponent<AudioSource>();
			go.AddComponent<MenuSoundEffect>().Sounds = Clips("MenuSound", 11);
			return go;
		}
	}
}
