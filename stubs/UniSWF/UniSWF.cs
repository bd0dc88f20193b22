// Stand-in for the uniSWF movie-clip renderer (pumpkin.*, MovieClipBehaviour). Not the real library:
// no SWF is loaded and nothing is drawn. Every symbol is a blank clip of MovieClipPlayer.FRAMES frames
// that plays with engine time at its frame rate and fires the events its listeners wait for.
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

namespace pumpkin.events
{
	public class CEvent
	{
		public const string ENTER_FRAME = "enterFrame";
		public const string COMPLETE = "complete";
		public string type;
		public object target;

		public CEvent(string type, object target)
		{
			this.type = type;
			this.target = target;
		}

		public T toTarget<T>() where T : class { return target as T; }
	}
}

namespace pumpkin.display
{
	public class EventDispatcher
	{
		public delegate void EventCallback(CEvent e);

		readonly Dictionary<string, List<EventCallback>> listeners = new Dictionary<string, List<EventCallback>>();

		// The same callback added twice is called twice, as the callers expect.
		public void addEventListener(string type, EventCallback callback)
		{
			List<EventCallback> l;
			if (!listeners.TryGetValue(type, out l)) listeners[type] = l = new List<EventCallback>();
			l.Add(callback);
		}

		public void removeEventListener(string type, EventCallback callback)
		{
			List<EventCallback> l;
			if (listeners.TryGetValue(type, out l)) l.Remove(callback);
		}

		protected void dispatchEvent(string type)
		{
			List<EventCallback> l;
			if (!listeners.TryGetValue(type, out l) || l.Count == 0) return;
			CEvent e = new CEvent(type, this);
			foreach (EventCallback cb in l.ToArray()) cb(e);
		}
	}

	public class ErrorEvent
	{
		public const string ERROR = "error";
	}

	// A display container as well as a clip: children are ticked with it.
	public class MovieClip : MovieClipPlayer
	{
		readonly List<MovieClip> children = new List<MovieClip>();
		MovieClip parent;
		public float scaleX = 1f, scaleY = 1f;

		public MovieClip() { }
		public MovieClip(string uri, string symbolName) { setSymbolName(symbolName); }

		// No SWF data, so no size.
		public float width { get { return 0f; } }
		public float height { get { return 0f; } }

		public void addChild(MovieClip child)
		{
			if (child.parent != null) child.parent.children.Remove(child);
			child.parent = this;
			children.Add(child);
		}

		public MovieClip getChildAt(int index) { return children[index]; }

		public void removeAllChildren()
		{
			foreach (MovieClip c in children) c.parent = null;
			children.Clear();
		}

		public void stopAll()
		{
			stop();
			foreach (MovieClip c in children) c.stopAll();
		}

		internal override void tick()
		{
			base.tick();
			foreach (MovieClip c in children.ToArray()) c.tick();
		}
	}

	// Loads nothing: reports COMPLETE on its first tick.
	public class WWWMovieClip : MovieClip
	{
		bool loaded;

		public WWWMovieClip(string url, string symbolName) : base(url, symbolName) { }

		internal override void tick()
		{
			if (!loaded)
			{
				loaded = true;
				dispatchEvent(CEvent.COMPLETE);
			}
			base.tick();
		}
	}
}

namespace pumpkin.swf
{
	public class MovieClipPlayer : EventDispatcher
	{
		public enum PlayState { stop, play }

		// Length of every symbol, there being no SWF to say otherwise: short enough that a unit's swing at
		// ERole's 4 fps (0.75 s) ends within the quickest attack speed of the tables, which then sets the pace.
		public const int FRAMES = 4;

		string symbol;
		internal int fps = 24;
		float elapsed;
		int lastTick = -1;
		public int currentFrame = 1;
		// A blank clip plays once unless told to loop.
		public bool looping;

		public bool isPlaying { get; private set; } = true;
		public int totalFrames { get { return FRAMES; } }

		public string getSymbolName() { return symbol; }

		// A new symbol starts at frame 1.
		public void setSymbolName(string name)
		{
			symbol = name;
			currentFrame = 1;
			elapsed = 0f;
		}

		// Sets the frame rate.
		public void setFrame(int fps) { this.fps = fps; }

		public void gotoAndPlay(int frame)
		{
			currentFrame = Mathf.Clamp(frame, 1, FRAMES);
			elapsed = 0f;
			isPlaying = true;
		}

		public void gotoAndStop(int frame)
		{
			currentFrame = Mathf.Clamp(frame, 1, FRAMES);
			isPlaying = false;
		}

		public void stop() { isPlaying = false; }

		public void setPlayState(PlayState state)
		{
			if (state == PlayState.play && !isPlaying) elapsed = 0f;
			isPlaying = state == PlayState.play;
		}

		public void setPlayState(int state) { setPlayState((PlayState)state); }

		// Once per engine frame: advances by Time.deltaTime at fps and fires ENTER_FRAME for each
		// frame entered (so no frame is skipped), or once when no frame was entered.
		internal virtual void tick()
		{
			if (lastTick == Time.frameCount) return;
			lastTick = Time.frameCount;
			int entered = 0;
			if (isPlaying && fps > 0)
			{
				elapsed += Time.deltaTime;
				float step = 1f / fps;
				while (isPlaying && elapsed >= step && entered < FRAMES)
				{
					elapsed -= step;
					if (currentFrame < FRAMES) currentFrame++;
					else if (looping) currentFrame = 1;
					if (currentFrame >= FRAMES && !looping) isPlaying = false;
					entered++;
					dispatchEvent(CEvent.ENTER_FRAME);
				}
				if (elapsed >= step) elapsed = 0f;
			}
			if (entered == 0) dispatchEvent(CEvent.ENTER_FRAME);
		}
	}
}

// The component that shows a clip. Its clip tree (stage, with movieClip as first child) is made on
// first use, and again in a copy made by Instantiate, so copies never share a clip.
public class MovieClipBehaviour : MonoBehaviour
{
	public string symbolName;
	public Color colorTransform = Color.white;

	MovieClip clip, root;
	int owner;

	MovieClip Root()
	{
		if (root == null || owner != GetInstanceID())
		{
			owner = GetInstanceID();
			clip = new MovieClip(null, symbolName);
			root = new MovieClip();
			root.stop();
			root.addChild(clip);
		}
		return root;
	}

	public MovieClip stage { get { return Root(); } }
	public MovieClip movieClip { get { Root(); return clip; } }
	public int fps { get { return movieClip.fps; } set { movieClip.fps = value; } }
	public bool loop { get { return movieClip.looping; } set { movieClip.looping = value; } }
	public int currentFrame { get { return movieClip.currentFrame; } set { movieClip.currentFrame = value; } }

	// No SWF is loaded.
	public void setUri(string uri) { }

	public void Update() { Root().tick(); }
}
