/*
 * Static helpers for a Unity game: colors from 0–255 components, compass bearings between 2D
 * points bucketed into clock hours or Direction values, resource loading with a cached atlas
 * lookup, and device identifiers. It also converts between day/hour/minute counts, milliseconds
 * and short time text. Other helpers play sounds, test reachability and cast camera rays. The
 * three direction methods each call calculateAngle and bucket its degrees. The background-music
 * helpers share the AudioSource on SCfg.self.mainCamera.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using System.Runtime.InteropServices;
using Type = System.Type;
using System.Net.NetworkInformation;

public class Utl
{
	//方向
	public  enum Direction
	{
		stay,
		forward,
		back,
		left,
		right,
		leftForward,
		leftBack,
		rightForward,
		rightBack,
		none
	}

	public static Color newColor( float r,  float g,  float b)
	{
		float a = 255;
		return newColor(r,g,b,a);
	}
	
	public static Color newColor( float r,  float g,  float b,  float a)
	{
		// Each 0–255 component is divided by 255 into Unity's 0–1 range; (255, 128, 0) gives about
		// (1, 0.502, 0, 1) with the default alpha of 255.
		return new Color(r/255, g/255, b/255, a/255f);
	}

	//写死
	public static Direction chgDirect (int td)
	{
		// Fixed table from 0–7 to the eight moving directions; any other value, negatives
		// included, yields stay, and none is never returned here.
		if (td == 4) {
			return Direction.forward;
		}
		if (td == 0) {
			return Direction.back;
		}
		if (td == 5) {
			return Direction.left;
		}
		if (td == 2) {
			return Direction.right;
		}
		if (td == 6) {
			return Direction.leftForward;
		}

		if (td == 7) {
			return Direction.leftBack;
		}
		if (td == 3) {
			return Direction.rightForward;
		}
		if (td == 1) {
			return Direction.rightBack;
		}
		return Direction.stay;
	}
	
	public static float calculateAngle(Vector2 fromPos,Vector2 toPos)
	{
		//从源头到目标连接斜线的角度
		float angle = 0;
		
		//坐标轴长度 3条边
		float a = Vector2.Distance(fromPos, new Vector2(fromPos.x,toPos.y));
		// a is the vertical leg |dy|, b the horizontal leg |dx| and c the distance, so the
		// cosine-rule angle at fromPos is the deviation from the vertical axis; (0,0) to (1,1)
		// gives cosA ≈ 0.707, i.e. 45 degrees.
		float b = Vector2.Distance(new Vector2(fromPos.x,toPos.y),toPos);
		float c = Vector2.Distance(toPos,fromPos);

		//余弦定理 弧度计算公式  求出弧度
		float cosA = ((a*a+c*c-b*b)/(2*a*c));
		// When a is 0 the quotient is not a finite number, so the zero check below overwrites the
		// result and the later branches may replace it again.
		float hudu = Mathf.Acos(cosA);

		//弧度转换成角度公式
		float jiaodu = hudu*180/3.1415926f;

		//角度值
		angle = jiaodu;

		//两个坐标点重合
		if(a*c ==0)
		{
			angle = 0;
		}
		//两个坐标点几乎重合
		if(Mathf.Abs(toPos.x-fromPos.x)<0.01f &&Mathf.Abs(toPos.y-fromPos.y)<0.01f)
		{
			// Points within 0.01 on both axes count as no movement and give -1, which
			// getMoveDirection and getMoveDirection2 map to stay.
			angle = -1;
		}

		//正北的位置
		else if(Mathf.Abs(toPos.x-fromPos.x)<0.01f &&Mathf.Abs(toPos.y-fromPos.y)>0.01f && toPos.y>fromPos.y)
		{
			angle = 0;
		}

		//正南的位置
		else if(Mathf.Abs(toPos.x-fromPos.x)<0.01f &&Mathf.Abs(toPos.y-fromPos.y)>0.01f && toPos.y<fromPos.y)
		{
			angle = 180;
		}
		//正东的位置
		else if(Mathf.Abs(toPos.x-fromPos.x)>0.01f &&(toPos.x>fromPos.x) && Mathf.Abs(toPos.y-fromPos.y)<0.01f)
		{
			angle = 90; 
		}

		//正西的位置
		else if(Mathf.Abs(toPos.x-fromPos.x)>0.01f &&toPos.x<fromPos.x && Mathf.Abs(toPos.y-fromPos.y)<0.01f)
		{
			angle = 270;
		}



		//东北
		else if(toPos.x>fromPos.x && toPos.y>fromPos.y)
		{
			// Bearings run clockwise from north (+y): the cosine-rule value is used directly in
			// the north-east quadrant and becomes 180-x, 360-x or 180+x in the others; (0,0) to
			// (1,-1) gives 135.
			angle = jiaodu;
		}
		//东南
		else if(toPos.x>fromPos.x && toPos.y<fromPos.y)
		{
			angle = 180-jiaodu;
		}
		//西北
		else if(toPos.x<fromPos.x && toPos.y >fromPos.y)
		{
			angle = 360-jiaodu;
		}
		//西南
		else if(toPos.x<fromPos.x && toPos.y <fromPos.y)
		{
			angle = 180+jiaodu;
		}
		
		return angle;
	}
	
	//返回模拟钟表的数字钟值
	public static int getMoveDirectionDial(Vector2 from,Vector2 to)
	{
		float angle1 = calculateAngle(from,to);
		// Twelve 30-degree sectors centred on each hour; 12 also takes angles of 345 and up and
		// the -1 no-movement value, since -1 is at most 15. 100 degrees gives 3.
		int direction = 0;
		//正北
		if(angle1<=15||Mathf.Abs(360-angle1)<=15)
		{
			direction = 12;
		}
		
		//东北
		if(angle1>15&&angle1<=45)
		{
			direction = 1;
		}
		
		//东北
		if(angle1>45&&angle1<=75)
		{
			direction = 2;
		}
		
		//正东
		if(angle1>75&&angle1<=105)
		{
			direction = 3;
		}
		
		//东南
		if(angle1>105&&angle1<=135)
		{
			direction = 4;
		}
		
		//东南
		if(angle1>135&&angle1<=165)
		{
			direction = 5;
		}
		//正南
		if(angle1>165&&angle1<=195)
		{
			direction = 6;
		}
		
		//西南
		if(angle1>195&&angle1<=225)
		{
			direction = 7;
		}
		
		//西南
		if(angle1>225&&angle1<=255)
		{
			direction = 8;
		}
		
		//正西
		if(angle1>255&&angle1<=285)
		{
			direction = 9;
		}
		
		//西北
		if(angle1>285&&angle1<=315)
		{
			direction = 10;
		}
		
		//西北
		if(angle1>315&&angle1<=345)
		{
			direction = 11;
		}
		
		return direction;
	}
	
	/***
	 * 获取对象的方向
	 */
	public static Direction getMoveDirection(Vector2 from,Vector2 to)
	{
		float angle = calculateAngle(from,to);
		Direction direction = Direction.stay;
		// Forward takes angles up to 27.5 and from 332.5 and is tested first, so leftForward in
		// effect spans 297.5–332.5 and the others 45 degrees each; 100 degrees gives right.
		if( angle<0)
			direction =Direction.stay;
		//正北
		else if(angle<=27.5f||Mathf.Abs(360-angle)<=27.5f) 
			direction = Direction.forward;
		//东北
		else if(angle>27.5f&&angle<=72.5f) 
			direction = Direction.rightForward;
		//右
		else if(angle>72.5f&&angle<=117.5f) 
			direction = Direction.right;
		//东南
		else if(angle>117.5f&&angle<=162.5f) 
			direction = Direction.rightBack;
		//正南
		else if(angle>162.5f&&angle<=207.5f) 
			direction = Direction.back;
		
		//西南
		else if(angle>207.5f&&angle<=252.5f) 
			direction = Direction.leftBack;
		//正西
		else if(angle>252.5f&&angle<=297.5f) 
			direction = Direction.left;
		//西北
		else if(angle>297.5f&&angle<=342.5f) 
			direction = Direction.leftForward;
		
		return direction;
		
	}
	
	public static Direction getMoveDirection2(Vector2 from,Vector2 to)
	{
		float angle = calculateAngle(from,to);
		// Six directions with no plain forward or back: up to 75 rightForward, 75–105 right,
		// 105–180 rightBack, mirrored on the left side; 190 degrees gives leftBack.
		Direction direction = Direction.stay;
		//不动
		if( angle<0)
		{
			direction = Direction.stay;
		}
		//右前
		else if(angle<=75)
		{
			direction = Direction.rightForward;
		}
		//右边
		else if(angle>75&&angle<=105) 
		{
			direction = Direction.right;
		}
		//右后
		else if(angle>105&&angle<=180) 
		{
			direction = Direction.rightBack;
		}
		//左后
		else if(angle>180&&angle<=255) 
		{
			direction = Direction.leftBack;
		}
		//左边
		else if(angle>255&&angle<=285) 
		{
			direction = Direction.left;
		}
		
		else if(angle>285&&angle<=360) 
		{
			direction = Direction.leftForward;
		}
		
		return direction;
		
	}
	
    public static GameObject cloneRes (string resPath)
	{
		GameObject go = null;
		try {
			// Exceptions from loading or instantiating are logged with the path instead of thrown;
			// when Load finds nothing, Unity's Instantiate rejects null and the method returns
			// null.
			go = Resources.Load (resPath, typeof(GameObject)) as GameObject;
			go = UnityEngine.Object.Instantiate (go) as GameObject;
		} catch (Exception ex) {
			Debug.LogError ("resPath==" + resPath + "    " + ex);
		}
		
		return go;
	}
	
	private static Hashtable atlasMap = new Hashtable ();
	
	//获取图集
	public static UIAtlas getAtlas (string path)
	{
		// Hashtable returns null for an unknown key, so a miss loads the prefab and caches its
		// UIAtlas; a path that fails to load is not cached and is tried again on every call.
		UIAtlas atlas = atlasMap [path] as UIAtlas;
		if (atlas == null) {
			GameObject go = Resources.Load (path, typeof(GameObject)) as GameObject;
			if (go != null) {
				atlas = go.GetComponent<UIAtlas> ();
				atlasMap [path] = atlas;
			}
		}
		
		return atlas;
	}

		
	//图片对齐
	public static void setSpriteFit (UISprite sprite, string sprName)
	{
		// The name is assigned before the sprite check, so it stays set even when no sprite data
		// exists and the scale is left unchanged; otherwise a 64×32 outer rect gives scale (64,
		// 32, 1).
		sprite.spriteName = sprName;
		Vector3 ss = Vector3.one;
		if (sprite.sprite == null) {
			return;
		}
		
		ss.x = sprite.sprite.outer.width;
		ss.y = sprite.sprite.outer.height;
		sprite.transform.localScale = ss;
		
	}

	//获取UUID
	public static string uuid ()
	{
		// Android uses the device identifier, iPhone the PlayerPrefsEx value, and every other
		// platform the first MAC address found.
		if (Application.platform == RuntimePlatform.Android) {
			return SystemInfo.deviceUniqueIdentifier;
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string uuid = PlayerPrefsEx.generatorUUID ();
			return uuid;
		} 
		else
		{
			return GetMacAddress();
		}
	}
	
	//gameToken=注册渠道_uuid    注册方式+设备识别码
	public static string uid ()
	{
		// In the editors the bare device id is returned; elsewhere it is prefixed with
		// SCfg.channel and an underscore, with GLVar.uid used in place of the device id when it is
		// not null or empty.
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			return uuid ();
		} 
		else {
			return SCfg.channel + "_" + (string.IsNullOrEmpty (GLVar.uid) ? uuid () : GLVar.uid);
		}
	}

	public static string GetMacAddress()
	{   
		//获取本地的Mac地址
		string strMac = string.Empty;
		NetworkInterface[] nice = NetworkInterface.GetAllNetworkInterfaces();  
		int i = 0;
		// Interfaces are taken in the order the system lists them and the first non-empty address
		// wins; with none, the fixed string "00" is returned.
		foreach(NetworkInterface adaper in nice) 
		{ 
			PhysicalAddress currentAddress = adaper.GetPhysicalAddress();

			if (currentAddress.ToString () != string.Empty) {
				strMac = currentAddress.ToString ();
				return strMac;
			}

		} 
		return "00";
	}  

	//根据XML的节点 返回毫秒数
	public static  long getMillisecond(int d, int h, int m) {
		long millisecond = 0;
		// The 1000L literal makes each product a long, so large day counts do not overflow int;
		// (1, 2, 3) gives 86,400,000 + 7,200,000 + 180,000 = 93,780,000.
		millisecond += 1000L* 60*60*24 * d;
		millisecond += 1000L* 60*60 * h;
		millisecond += 1000L* 60 * m;
		return millisecond;
	}

	//毫秒格式化成时间
	public static  string   millisecondToString(long time) {
		float milliseconds = time;
		string value = string.Empty;
		// Units come from floor division and remainders; nonzero days, hours and minutes are
		// listed, and seconds only when all three are zero, each followed by a space. 93,780,000
		// gives "1D 2H 3M ", 45,000 gives "45S " and 0 gives an empty string.
		int days = (int) Mathf.Floor(milliseconds / (1000* 60*60*24));
		int hours = (int) Mathf.Floor((milliseconds % (1000* 60*60*24)) / (1000* 60*60));
		int minutes = (int) Mathf.Floor((milliseconds % (1000* 60*60)) / (1000* 60));
		int seconds = (int) Mathf.Floor((milliseconds % (1000* 60)) / 1000);
		if (days != 0) {
			value += days + "D ";
		}
		if (hours != 0) {
			value += hours + "H ";
		}
		if (minutes != 0) {
			value += minutes + "M ";
		}
		if (days == 0 && hours == 0 && minutes == 0 && seconds != 0) {
			value += seconds + "S ";
		}
		
		
		return value;
	}

	//加载声音文件
	public static void  playAudio(string audio,float volume=1)
	{	
		try {
			// A clip missing from Resources is skipped without a message; exceptions are logged
			// with the path.
			AudioClip ac = (Resources.Load (audio, typeof(AudioClip))) as AudioClip;
			if (ac != null) {
				NGUITools.PlaySound (ac, volume);
				
			}
		} catch (Exception ex) {
			Debug.LogError (audio+":"+ex);
		}
	}

	////获取射线碰撞点
	public static  RaycastHit getCameraRayHit(Camera cam,Vector2 point){
		RaycastHit hit;  
		hit =new RaycastHit();
		// When the ray hits nothing, the returned RaycastHit is the default one with no collider,
		// so callers test hit.collider.
		Ray ray = cam.ScreenPointToRay(point);
		Physics.Raycast(ray,out hit);
		return hit;
	}
	
	//播放背景相关
	public static  void  playBackSound(string path,bool loop = true)
	{	
		
		// Clips are looked up under the mp3 folder inside Resources.
		path="mp3/"+path;
		AudioClip ac = (Resources.Load (path, typeof(AudioClip))) as AudioClip;

		AudioSource source = SCfg.self.mainCamera.GetComponent<AudioSource>();

		// loop is set even when music is off. A looping track replaces the source clip and
		// restarts playback, while a one-shot plays over whatever is current without replacing the
		// clip. With music disabled the source is only paused.
		source.loop = loop;

		bool isPlayMusic = UIDataUtil.isCanPlayerMusic();

		if(isPlayMusic)
		{
			if (loop)
			{
				source.clip = ac;
				source.Play ();
			}
			else
			{
				source.PlayOneShot(ac);
			}
		}
		else
		{
			source.Pause();
		}
		
	}
	//断开背景相关
	public static  void  stopBackSound()
	{
		AudioSource source = SCfg.self.mainCamera.GetComponent<AudioSource>();
		if(source!=null){
			source.Stop();
		}
	}
	
	public static void PlaySoundWithCallback(MonoBehaviour go,AudioClip clip,CallbackWithParam callback)
	{
		NGUITools.PlaySound(clip);
		// The callback runs clip.length seconds later through a coroutine on go, counted in scaled
		// time, so it never runs if go is destroyed or deactivated first.
		go.StartCoroutine(DelayedCallback(clip, clip.length, callback));
	}

	private static IEnumerator DelayedCallback(AudioClip clip,float time, CallbackWithParam callback)
	{
		yield return new WaitForSeconds(time);
		callback(clip);
	}

	public static bool  checkNetWork()
	{
		NetworkReachability packageType = Application.internetReachability;
		bool isNetActives;
		try
		{
			// Carrier data and local network both count as connected; not reachable and any other
			// value count as offline.
			switch (packageType)
			{
			case NetworkReachability.NotReachable:
				isNetActives = false;
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				isNetActives = true;
				break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				isNetActives = true;
				break;
			default:
				isNetActives = false;
				break;
			}
		}
		catch (System.Exception ex) 
		{
			isNetActives = false;
		}
		return isNetActives;
	}

}
