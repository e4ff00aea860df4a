// Stand-in for Unity's Renderer, Material, Shader, RenderSettings, Camera, Light and ParticleSystem (UnityEngine): state only, plus real camera projection maths; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats;
		public bool enabled { get; set; } = true;
		// A blank material (with Unity's default shader, as every material has one) stands for what the missing mesh or prefab would have carried.
		public Material[] materials
		{
			// Unity's getter hands back a new array of per-renderer copies; this returns the
			// stored array itself, so changing an element changes the renderer.
			get { if (mats == null) mats = new[] { new Material(Shader.Find("Standard")) { name = gameObject != null ? gameObject.name : "" } }; return mats; }
			set { mats = value; }
		}
		public Material material
		{
			// The first element is shared as it is, where Unity's material getter makes a
			// per-renderer copy on first use.
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { if (materials.Length > 0) mats[0] = value; else mats = new[] { value }; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			// Any name gives a shader, made once and reused; Unity's Shader.Find gives null for a
			// name it doesn't know.
			if (!found.TryGetValue(name, out s) || s == null) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	// Properties kept by name; "_Color" and "_MainTex" are the ones color and mainTexture stand for.
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; if (shader != null) name = shader.name; }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex@offset", Vector2.zero); } set { SetTextureOffset("_MainTex", value); } }
		T Get<T>(string key, T fallback) { object v; return props.TryGetValue(key, out v) ? (T)v : fallback; }
		/// <summary>
		/// True for _Color and _MainTex whatever the shader, where in Unity the answer depends on
		/// the shader's properties.
		/// </summary>
		public bool HasProperty(string name) => name == "_Color" || name == "_MainTex" || props.ContainsKey(name);
		public Color GetColor(string name) => Get(name, Color.white);
		public void SetColor(string name, Color value) { props[name] = value; }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "@offset"] = value; }
		public void SetTextureScale(string name, Vector2 value) { props[name + "@scale"] = value; }
		public void SetFloat(string name, float value) { props[name] = value; }
	}

	public static class RenderSettings
	{
		static Material sky;
		public static Material skybox { get { if (sky == null) sky = new Material { name = "Skybox" }; return sky; } set { sky = value; } }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
		public static Color ambientSkyColor { get; set; }
		public static Color ambientEquatorColor { get; set; }
		public static Color ambientGroundColor { get; set; }
	}

	// Projects between world and screen (Screen.width x Screen.height pixels) from the camera's transform, field of view or orthographic size.
	public class Camera : Behaviour
	{
		float? aspectSet;
		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public int cullingMask { get; set; } = -1;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float aspect { get { return aspectSet ?? (float)Screen.width / Screen.height; } set { aspectSet = value; } }

		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeight(p.z);
			return new Vector3((p.x / (hh * aspect) + 1f) * 0.5f * Screen.width, (p.y / hh + 1f) * 0.5f * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float hh = HalfHeight(position.z);
			Vector3 p = new Vector3((position.x / Screen.width * 2f - 1f) * hh * aspect, (position.y / Screen.height * 2f - 1f) * hh, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public class Light : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing here turns isPlaying false again, whereas Unity's becomes false once the system
		/// stops.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
}
