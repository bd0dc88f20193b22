/*
 * Base class for pooled animation effects. It finds its MovieClipBehaviour on demand, restarts the
 * clip at frame 1, and calls a stored callback with itself once the clip reaches its last frame.
 * Subclasses pass their own finishPlay as that callback.
 */
using UnityEngine;
using Toolkit;


public class EffectBase : MonoBehaviour
{
	public MovieClipBehaviour _movieClip;

    public MovieClipBehaviour movieClip
    {//使用代码动态创建时用到
        get
        {
            if (_movieClip == null)
            {
                _movieClip = this.GetComponent<MovieClipBehaviour>();
            }
            return _movieClip;
        }
        set
        {
            _movieClip = value;
        }
    }

    private CallbackWithParam finishCallback; 

    public void initAndPlay(CallbackWithParam finishGridAnCallback)
    {
        finishCallback = finishGridAnCallback;
        // Removing the listener before adding it stops a reused pooled effect from registering the
        // handler twice.
        movieClip.movieClip.removeEventListener(pumpkin.events.CEvent.ENTER_FRAME, this.enterFarme);
        movieClip.movieClip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, this.enterFarme);
        movieClip.movieClip.gotoAndPlay(1);
	}

    private void enterFarme(pumpkin.events.CEvent e) {
        // The callback runs on every frame event where the current frame equals the total frame
        // count. EffectIceRan uses a flag to handle repeated calls.
        if (movieClip.currentFrame == movieClip.movieClip.totalFrames && finishCallback != null) {
            finishCallback.Invoke(this);
        }
    }

}
