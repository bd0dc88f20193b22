/*
 * Plays a pooled ice animation at a jittered point under the battle node. When the clip ends, the
 * effect waits one second before hiding and returning itself to the pool. A flag makes sure
 * repeated end-of-clip calls within that second schedule only one release.
 */
using UnityEngine;
using System;
using Toolkit;


public class EffectIceRan : EffectBase
{
    /// <summary>
    /// True from the first finish call until release runs. release resets it, so the instance works
    /// again after it is reused.
    /// </summary>
    bool isInvokeRelease = false;
	static EffectIceRanPool effectPool = new EffectIceRanPool();
	public static void play(Vector3 pos)
	{


		EffectIceRan effect = effectPool.borrowObject();
		effect.gameObject.transform.parent = SCfg.self.battle.transform;
		
		effect.gameObject.transform.localScale = Vector3.one;
		effect.gameObject.transform.localEulerAngles = Vector3.zero;
		
		float ran1 = NumEx.NextInt(-100,100)/10f;
		float ran2 = NumEx.NextInt(-100,100)/10f;
		
		effect.gameObject.transform.position = pos;
		effect.gameObject.transform.localPosition += new Vector3(ran1,ran2,-50);
		
		NGUITools.SetActive(effect.gameObject,true);
		effect.initAndPlay(effect.finishPlay);
		


	}


	/// <summary>
	/// 播放完成加回收到池中接口
	/// </summary>
	/// <param name="obj">Object.</param>
	public void finishPlay(System.Object obj)
    {
        if (isInvokeRelease) 
            return;

        isInvokeRelease = true;
        // MonoBehaviour.Invoke finds release by its name string, so renaming that method stops the
        // effect from being recycled.
        this.Invoke("release", 1f);
	}

    private void release()
    {
        isInvokeRelease = false;
        NGUITools.SetActive(this.gameObject, false);
        effectPool.returnObject(this);
    }
}
