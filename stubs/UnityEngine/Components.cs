// Stand-ins for UnityEngine's built-in components and assets: Camera, colliders and Physics.Raycast, Renderer and Material,
// audio, Animation with AnimationClip/AnimationCurve (evaluated over the engine clock), particles, lines, GUIText, Gizmos, GUI, Social.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Orthographic camera looking along +z; rotation is not taken into account.
	public class Camera : Behaviour
	{
		public float orthographicSize = 160;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
		float unitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / unitsPerPixel + Screen.width / 2f, (w.y - c.y) / unitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(o, Vector3.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// Ray against the box, axis-aligned in world space.
		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = c[i] - half[i], hi = c[i] + half[i];
				if (Math.Abs(d) < 1e-7f) { if (o < lo || o > hi) { distance = 0; return false; } continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			// The distance is clamped to 0 when the ray starts inside the box, and that still
			// counts as a hit here, while Unity's Physics.Raycast does not detect colliders that
			// contain the ray origin.
			distance = Math.Max(0, tmin);
			return tmax >= tmin && tmax >= 0;
		}
	}


	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				float d;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Hit(ray, out d) && d <= distance && d < hit.distance)
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hit.collider != null;
		}
	}

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader in this stub; Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// The property name is ignored, so every name sets or reads the one color and SetTexture
		/// always sets mainTexture; in Unity each named property is separate.
		/// </summary>
		public void SetColor(string property, Color c) { color = c; }
		public Color GetColor(string property) { return color; }
		public void SetTexture(string property, Texture texture) { mainTexture = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>
		/// Returns sharedMaterial itself, whereas Unity's material getter gives the renderer its
		/// own copy, so a color set here changes every renderer sharing the material.
		/// </summary>
		public Material material
		{
			get { if (sharedMaterial == null) sharedMaterial = new Material((Shader)null); return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		/// <summary>
		/// All Emit overloads do nothing in this stub, whereas Unity's legacy emitter spawns
		/// particles.
		/// </summary>
		public void Emit() { }
		public void Emit(int count) { }
		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { }
		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity) { }
	}

	public class Projector : Behaviour { public float orthographicSize; }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material;
	}

	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, while in Unity it turns false when a non-looping clip
		/// ends; PlayOneShot plays nothing here.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0; outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public int length { get { return keys.Length; } }
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			float s = t1 == t0 ? 0 : (v1 - v0) / (t1 - t0);
			return new AnimationCurve(new Keyframe(t0, v0, 0, s), new Keyframe(t1, v1, s, 0));
		}
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1)
		{
			return new AnimationCurve(new Keyframe(t0, v0, 0, 0), new Keyframe(t1, v1, 0, 0));
		}
		// Cubic Hermite between the keys around t, clamped at the ends.
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			Keyframe last = keys[keys.Length - 1];
			if (t >= last.time) return last.value;
			int i = 0;
			while (keys[i + 1].time < t) i++;
			Keyframe a = keys[i], b = keys[i + 1];
			float dt = b.time - a.time, u = (t - a.time) / dt, u2 = u * u, u3 = u2 * u;
			return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent
				+ (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
		}
	}

	public class AnimationClip : Object
	{
		internal readonly List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();
		internal readonly List<Type> curveTypes = new List<Type>();
		internal readonly List<string> paths = new List<string>();
		public WrapMode wrapMode;
		public bool legacy;
		public float length { get { return curves.Count == 0 ? 0 : curves.Max(c => c.Value.keys.Length == 0 ? 0 : c.Value.keys[c.Value.keys.Length - 1].time); } }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			paths.Add(relativePath); curveTypes.Add(type);
			curves.Add(new KeyValuePair<string, AnimationCurve>(propertyName, curve));
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time, speed = 1;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	// Plays the clips added to it over the engine clock, driving Transform and Material properties.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public void AddClip(AnimationClip c, string name)
		{
			states[name] = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode };
			c.name = name;
		}
		public void RemoveClip(AnimationClip c)
		{
			foreach (string k in states.Where(p => p.Value.clip == c).Select(p => p.Key).ToList()) states.Remove(k);
			if (current != null && current.clip == c) current = null;
		}
		public void RemoveClip(string name) { states.Remove(name); }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			if (!states.ContainsKey(name) && clip != null && clip.name == name) AddClip(clip, name);
			if (!states.TryGetValue(name, out current)) return false;
			current.time = 0;
			current.enabled = true;
			Sample(current);
			return true;
		}
		public void Stop() { current = null; }
		public void Stop(string name) { if (current != null && current.name == name) current = null; }
		public bool isPlaying { get { return current != null; } }
		public bool IsPlaying(string name) { return current != null && current.name == name; }

		internal void Tick(float dt)
		{
			if (current == null || !enabled) return;
			AnimationState s = current;
			s.time += dt * s.speed;
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			bool ended = (w == WrapMode.Default || w == WrapMode.Once) && s.time >= s.length;
			Sample(s);
			if (ended && current == s) current = null;
		}

		void Sample(AnimationState s)
		{
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			float len = s.length, t = s.time;
			if (len > 0 && w == WrapMode.Loop) t = Mathf.Repeat(t, len);
			else if (len > 0 && w == WrapMode.PingPong) t = Mathf.PingPong(t, len);
			AnimationClip c = s.clip;
			for (int i = 0; i < c.curves.Count; i++)
			{
				Transform target = string.IsNullOrEmpty(c.paths[i]) ? transform : transform.Find(c.paths[i]);
				if (target == null) continue;
				Apply(target, c.curveTypes[i], c.curves[i].Key, c.curves[i].Value.Evaluate(t));
			}
		}

		/// <summary>
		/// Only curves for localPosition, localScale and material color components take effect in
		/// this stub; any other property is ignored, unlike Unity, which animates it.
		/// </summary>
		static void Apply(Transform t, Type type, string property, float v)
		{
			string[] p = property.Split('.');
			int axis = p.Length > 1 ? "xyzw".IndexOf(p[1][0]) : 0;
			if (type == typeof(Transform) && p[0] == "localPosition") { Vector3 x = t.localPosition; x[axis] = v; t.localPosition = x; }
			else if (type == typeof(Transform) && p[0] == "localScale") { Vector3 x = t.localScale; x[axis] = v; t.localScale = x; }
			else if (type == typeof(Material) && t.renderer != null)
			{
				Color c = t.renderer.material.color;
				if (p[1] == "r") c.r = v; else if (p[1] == "g") c.g = v; else if (p[1] == "b") c.b = v; else c.a = v;
				t.renderer.material.color = c;
			}
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	// Unity's immediate-mode GUI is only drawn in OnGUI, which the stand-in engine never calls.
	public static class GUI
	{
		public static bool Button(Rect r, string text) { return false; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	// Game Center sign-in service: not rebuilt; the local user never signs in.
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { Debug.Log("[game center] sign-in is not available"); callback(false); }
		}
		public static readonly ILocalUser localUser = new LocalUser();
		public static void ShowAchievementsUI() { Debug.Log("[game center] would show achievements"); }
	}
}
