// Replacement of NGUI (the Unity UI add-on), not the real library: NGUITools, the helpers the game calls.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	static AudioSource mSound;

	/// <summary>A new empty child of parent, on parent's layer, at local origin with scale 1.</summary>
	public static GameObject AddChild(GameObject parent) { return AddChild(parent, null); }

	/// <summary>A copy of prefab (or a new empty object) under parent, on parent's layer, with local position 0, no rotation and scale 1.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Activating also activates the children, all the way down, when none of them is active
	/// (NGUI's rule for objects laid out before nested active flags); deactivating turns off go only.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
		if (!state) return;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) SetActive(t.GetChild(i).gameObject, true);
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}

	/// <summary>Unparents a GameObject (so layouts skip it at once), then destroys it.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T c = Find<T>(t.gameObject);
			if (c != null) return c;
		}
		return null;
	}

	/// <summary>Sends funcName(param) to every object that has a script.</summary>
	public static void Broadcast(string funcName) { Broadcast(funcName, null); }
	public static void Broadcast(string funcName, object param)
	{
		HashSet<GameObject> seen = new HashSet<GameObject>();
		foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			GameObject go = ((Component)o).gameObject;
			if (seen.Add(go)) go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Nothing to do: no panel caches its widgets here.</summary>
	public static void MarkParentAsChanged(GameObject go) { }

	/// <summary>Plays nothing (no audio device): hands the clip to one shared AudioSource.</summary>
	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		if (clip == null || volume <= 0.01f) return null;
		if (mSound == null) mSound = new GameObject("NGUI Sound").AddComponent<AudioSource>();
		mSound.PlayOneShot(clip, volume);
		return mSound;
	}

	/// <summary>Fits a BoxCollider (added if missing) around the widgets of go and its children.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = Find<BoxCollider>(go) ?? go.AddComponent<BoxCollider>();
		Vector3 lo, hi;
		if (Bounds(go.transform, go.transform, out lo, out hi))
		{
			box.center = (lo + hi) * 0.5f;
			box.size = new Vector3(hi.x - lo.x, hi.y - lo.y, 0f);
		}
		return box;
	}

	/// <summary>The component of type T already on go, or null (never adds one).</summary>
	internal static T Find<T>(GameObject go) where T : Component
	{
		T[] a = go.GetComponents<T>();
		return a.Length > 0 ? a[0] : null;
	}

	internal static List<Transform> Children(Transform parent, bool sorted, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	/// <summary>Box around the enabled widgets in t and its active children, in root's space.</summary>
	internal static bool Bounds(Transform root, Transform t, out Vector3 lo, out Vector3 hi)
	{
		lo = new Vector3(float.MaxValue, float.MaxValue, 0f);
		hi = new Vector3(float.MinValue, float.MinValue, 0f);
		bool any = false;
		Grow(root, t, ref lo, ref hi, ref any);
		if (!any) lo = hi = Vector3.zero;
		return any;
	}
	static void Grow(Transform root, Transform t, ref Vector3 lo, ref Vector3 hi, ref bool any)
	{
		foreach (UIWidget w in t.GetComponents<UIWidget>())
		{
			if (!w.enabled) continue;
			float x0, y0;
			Vector2 s;
			w.Rect(out x0, out y0, out s);
			for (int k = 0; k < 4; k++)
			{
				Vector3 p = root.InverseTransformPoint(t.TransformPoint(new Vector3(x0 + (k & 1) * s.x, y0 - (k >> 1) * s.y, 0f)));
				lo = new Vector3(Mathf.Min(lo.x, p.x), Mathf.Min(lo.y, p.y), 0f);
				hi = new Vector3(Mathf.Max(hi.x, p.x), Mathf.Max(hi.y, p.y), 0f);
				any = true;
			}
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (c.gameObject.activeSelf) Grow(root, c, ref lo, ref hi, ref any);
		}
	}
}
