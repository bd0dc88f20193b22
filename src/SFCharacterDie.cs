/*
 * Plays a pooled death animation from its first frame, then hides the object and gives it back to
 * CharacterPool once the clip stops.
 */
using UnityEngine;

public class SFCharacterDie : MonoBehaviour {

	public MovieClipBehaviour _movieClip;
	public MovieClipBehaviour movieClip {
		get {
			if(_movieClip == null) {
				_movieClip = GetComponent<MovieClipBehaviour>();
			}
			return _movieClip;
		}
	}

	bool isCheckPlaying = false;

	// Update is called once per frame
	void Update () {
		// Polling starts only after play(), so a stopped clip is ignored until then.
		if(isCheckPlaying) {
			if(!movieClip.movieClip.isPlaying) {
				NGUITools.SetActive(this.gameObject, false);
				CharacterPool.returnObj(this);
			}
		}
	}

	public void play() {
		isCheckPlaying = true;
		NGUITools.SetActive(gameObject, true);
		movieClip.movieClip.gotoAndPlay(1);
		isCheckPlaying = true;
	}
}
