/*
 * Holds a ruin's model and sets its draw depth through SDepthManager.
 */
using UnityEngine;

public class SRuins : MonoBehaviour {
	public GameObject selfBody	=	null;		//自己的模型
	
	public void setDepth(){
		SDepthManager.setRuinsDepth(this);
	}
}
