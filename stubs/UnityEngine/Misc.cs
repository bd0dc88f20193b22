// Stand-in for the Unity engine (UnityEngine): cameras, colliders, ray casts, audio and asset types. Not the real engine; draws nothing.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// <summary>Always an orthographic mapping: Screen.width x height pixels span 2*orthographicSize world units vertically.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (Component c in EngineHost.Snapshot())
				{
					Camera cam = c as Camera;
					if (cam == null || !cam.enabled || !cam.gameObject.activeInHierarchy) continue;
					if (cam.tag == "MainCamera") return cam;
					if (any == null) any = cam;
				}
				// Falls back to the first enabled camera when none is tagged MainCamera, unlike
				// Unity, which returns null in that case.
				return any;
			}
		}
		float Unit { get { return 2f * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float u = Unit;
			return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * u, (p.y - Screen.height / 2f) * u, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float u = Unit;
			return new Vector3(l.x / u + Screen.width / 2f, l.y / u + Screen.height / 2f, l.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.forward); }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		/// <summary>Against every active BoxCollider's world box (the box around it where it is turned); the nearest hit wins.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool hit = false;
			foreach (Component c in EngineHost.Snapshot())
			{
				BoxCollider box = c as BoxCollider;
				if (box == null || !box.enabled || !box.gameObject.activeInHierarchy || (layerMask & 1 << box.gameObject.layer) == 0) continue;
				float t;
				// Tests the axis-aligned world box, which contains a turned box's corners and
				// more, so a ray can hit empty space near a rotated box, unlike Unity, which tests
				// the turned box itself.
				if (!Slab(ray, box.bounds, out t) || t > best) continue;
				best = t;
				hit = true;
				hitInfo.distance = t;
				hitInfo.point = ray.GetPoint(t);
				hitInfo.collider = box;
			}
			return hit;
		}
		static bool Slab(Ray r, Bounds b, out float t)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 o = r.origin, d = r.direction, lo = b.min, hi = b.max;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float a = (lo[i] - o[i]) / d[i], c = (hi[i] - o[i]) / d[i];
				if (a > c) { float s = a; a = c; c = s; }
				if (a > near) near = a;
				if (c < far) far = c;
			}
			if (near > far || near < 0f) return false;
			t = near;
			return true;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				// The world box around the turned box.
				Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2f, e = Vector3.zero;
				Quaternion r = transform.rotation;
				for (int i = 0; i < 3; i++)
				{
					Vector3 a = Vector3.zero;
					a[i] = s[i];
					a = r * a;
					e += new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z));
				}
				return new Bounds(transform.TransformPoint(center), e * 2f);
			}
		}
	}
	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f;
		/// <summary>Moves by speed * deltaTime; no gravity or collisions here.</summary>
		public bool SimpleMove(Vector3 speed) { transform.position += speed * Time.deltaTime; return true; }
	}
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		/// <summary>No physics is simulated: forces are ignored.</summary>
		public void AddForce(Vector3 force) { }
	}
	public abstract class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Plays nothing, unlike Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}
	public class TextAsset : Object
	{
		readonly string content;
		readonly byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text ?? ""; }
		/// <summary>Stand-in only: a binary asset (a .bytes file).</summary>
		public TextAsset(byte[] bytes) { data = bytes; content = Encoding.UTF8.GetString(bytes); }
		public string text { get { return content; } }
		public byte[] bytes { get { return data ?? Encoding.UTF8.GetBytes(content); } }
	}
}
