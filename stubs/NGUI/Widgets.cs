// Replacement of NGUI (the Unity UI add-on), not the real library: widgets, atlas and panel. Widgets keep their state; nothing is drawn.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;
	int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	/// <summary>Size in local units before the transform's scale.</summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }
	public virtual void MakePixelPerfect() { }

	/// <summary>Widget rectangle in its own space: x from x0 to x0+w, y from y0-h to y0.</summary>
	internal void Rect(out float x0, out float y0, out Vector2 s)
	{
		s = relativeSize;
		int p = (int)mPivot;
		x0 = -(p % 3) * 0.5f * s.x;
		y0 = (p / 3) * 0.5f * s.y;
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	string mText = "";
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public int lineWidth, maxLineCount;
	public bool supportEncoding = true;

	/// <summary>Setting null keeps the old text, as NGUI does.</summary>
	public string text { get { return mText; } set { if (value != null) mText = value; } }

	/// <summary>Printed size in font-size units: x the widest line (half a unit per narrow character,
	/// one per wide one), y the line count after wrapping at lineWidth and capping at maxLineCount.</summary>
	public override Vector2 relativeSize
	{
		get
		{
			float scale = transform.localScale.x, max = lineWidth > 0 && scale > 0f ? lineWidth / scale : float.MaxValue, w = 0f, widest = 0f;
			int lines = 1;
			string s = supportEncoding ? Strip(mText) : mText;
			foreach (char c in s)
			{
				if (c == '\n') { lines++; w = 0f; continue; }
				float cw = c >= 0x2E80 ? 1f : 0.5f;
				if (w + cw > max && w > 0f) { lines++; w = 0f; }
				w += cw;
				if (w > widest) widest = w;
			}
			if (maxLineCount > 0 && lines > maxLineCount) lines = maxLineCount;
			return new Vector2(widest, lines);
		}
	}

	/// <summary>Drops NGUI colour codes: [rrggbb] and [-].</summary>
	static string Strip(string s)
	{
		if (s.IndexOf('[') < 0) return s;
		StringBuilder b = new StringBuilder(s.Length);
		for (int i = 0; i < s.Length; i++)
		{
			if (s[i] == '[')
			{
				if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']') { i += 2; continue; }
				if (i + 7 < s.Length && s[i + 7] == ']' && IsHex(s, i + 1)) { i += 7; continue; }
			}
			b.Append(s[i]);
		}
		return b.ToString();
	}
	static bool IsHex(string s, int at)
	{
		for (int i = at; i < at + 6; i++) if (!System.Uri.IsHexDigit(s[i])) return false;
		return true;
	}
}

public class UISprite : UIWidget
{
	UIAtlas mAtlas;
	string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
	/// <summary>The atlas entry named spriteName; a sprite given no atlas draws from a blank placeholder one.</summary>
	public UIAtlas.Sprite sprite { get { return (mAtlas != null ? mAtlas : blank).GetSprite(mSpriteName); } }
	static readonly UIAtlas blank = new UIAtlas();
}

public class UISlicedSprite : UISprite { }

/// <summary>The building footprint: _num cells a side, _height one cell's height (set per prefab).</summary>
public class UITiledSprite : UISlicedSprite
{
	public int _num = 1;
	public float _height;
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name = "";
		public Rect outer = new Rect(0f, 0f, 1f, 1f), inner = new Rect(0f, 0f, 1f, 1f);
	}

	public List<Sprite> spriteList = new List<Sprite>();

	/// <summary>There is no art here: a blank entry stands for each name asked.</summary>
	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (Sprite s in spriteList) if (s.name == name) return s;
		spriteList.Add(new Sprite { name = name });
		return spriteList[spriteList.Count - 1];
	}
}

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

/// <summary>Floating texts (damage, warnings): each stays stayDuration seconds of engine time,
/// then fades for one more second and is dropped.</summary>
public class HUDText : MonoBehaviour
{
	public class Entry
	{
		public string text;
		public Color color;
		public float stay, time;
	}

	readonly List<Entry> mList = new List<Entry>();

	/// <summary>The texts on screen, oldest first.</summary>
	public IList<Entry> entries { get { return mList.AsReadOnly(); } }

	public void Add(object obj, Color c, float stayDuration)
	{
		if (!enabled) return;
		mList.Add(new Entry { text = obj != null ? obj.ToString() : "", color = c, stay = stayDuration, time = Time.time });
	}

	void Update()
	{
		float now = Time.time;
		mList.RemoveAll(e => now > e.time + e.stay + 1f);
	}
}
