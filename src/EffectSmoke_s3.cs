/*
 * Plays a pooled smoke animation, used for wizard-type hits, near the given position under the
 * battle node. When the clip ends, finishPlay hides the object and returns it to the pool.
 */
using UnityEngine;
using System;
using Toolkit;


public class EffectSmoke_s3 : EffectBase
{

	static EffectSmoke_s3Pool effectPool = new EffectSmoke_s3Pool();
	public static void play(Vector3 pos)
	{


		EffectSmoke_s3 effect = effectPool.borrowObject();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		
		// Random offset of roughly ±10 on x and y, made by dividing an integer roll by 10.
		float ran1 = NumEx.NextInt(-100,100)/10f;
		float ran2 = NumEx.NextInt(-100,100)/10f;
		
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(ran1,ran2,-50);
		
		NGUITools.SetActive(effect.gameObject,true);
		effect.initAndPlay(effect.finishPlay);
		


	}


	public void finishPlay(System.Object obj)
	{

        NGUITools.SetActive(((EffectSmoke_s3)obj).gameObject, false);
		effectPool.returnObject((EffectSmoke_s3)obj);
	}
}
