/*
 * On Android, binds a Java agent class and the current Unity activity, and reports app pause and
 * resume to it.
 */
using UnityEngine;

public class TalingDataFree : MonoBehaviour {
	private AndroidJavaClass jc=null ;
	private AndroidJavaObject activity = null;
	private bool isFinishInit=false;

	void Start () {
		if(isFinishInit){
			return ;
		}
		isFinishInit=true;
		if(Application.platform == RuntimePlatform.Android){
			jc = new AndroidJavaClass ("com.tendcloud.tenddata.TCAgent");
			AndroidJavaClass uc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			activity = uc.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	void OnApplicationPause (bool isPause) {
		if(Application.platform == RuntimePlatform.Android){
			// Calling Start first makes sure the Java objects exist even if a pause arrives before
			// Start; the flag stops repeat setup.
			Start();
        	if (isPause){
				jc.CallStatic("onPause",activity);
			}
			else{
				jc.CallStatic("onResume",activity);
			}
        }
	}
}
