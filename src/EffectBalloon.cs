/*
 * Plays a one-shot balloon animation near a world position under the battle node, then hides
 * itself and goes back to its static pool. play borrows and places the effect; finishPlay is
 * passed to initAndPlay, which calls it when the clip ends.
 */
using UnityEngine;
using System;
using Toolkit;


public class EffectBalloon : EffectBase
{

	static EffectBalloonPool effectPool = new EffectBalloonPool();
	public static void play(Vector3 pos)
	{


		EffectBalloon effect = effectPool.borrowObject();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		
		// Dividing by 10 gives an x and y jitter of roughly -10 to 10 local units.
		float ran1 = NumEx.NextInt(-100,100)/10f;
		float ran2 = NumEx.NextInt(-100,100)/10f;
		
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(ran1,ran2,-50);
		
		NGUITools.SetActive(effect.gameObject,true);
		effect.initAndPlay(effect.finishPlay);
		


	}


	public void finishPlay(System.Object obj)
	{

        NGUITools.SetActive(((EffectBalloon)obj).gameObject, false);
		effectPool.returnObject((EffectBalloon)obj);
	}
}
