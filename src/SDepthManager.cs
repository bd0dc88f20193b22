/*
 * Computes z values so that draw order follows position on screen: ordinary objects take z
 * linearly from their local y, while shadows, ruins, turf and the background are pushed behind
 * with fixed offsets.
 */
using UnityEngine;

public class SDepthManager : MonoBehaviour
{
	public SDepthManager()
	{
	}

	private static float minY=-775;
    private static float maxY=775;
	private static float minD=-500;
	private static float maxD=500;

    public static void setObstacleDepth(GameObject go)
    {
        Vector3 pos = go.transform.position;
        pos.y = 0;
        go.transform.position = pos;
    }


	public static void setShadeDepth(SShadow shade)
	{
		// For a body at local z 0 this gives 502, behind setDepth's maximum of 500 and in front of
		// ruins (504), turf (506) and background (510).
		float d = 502 - shade.selfBody.transform.localPosition.z;
		Vector3 localPos = shade.transform.localPosition;
		localPos.z = d;
		shade.transform.localPosition = localPos;
	}

	public static void setTurfDepth(STurf t)
	{
		float d = 506 - t.selfBody.transform.localPosition.z;
		Vector3 localPos = t.transform.localPosition;
		localPos.z = d;
		t.transform.localPosition = localPos;
	}

	public static void setRuinsDepth(SRuins t)
	{
		float d = 504 - t.selfBody.transform.localPosition.z;
		Vector3 localPos = t.transform.localPosition;
		localPos.z = d;
		t.transform.localPosition = localPos;
	}

	
	/// <summary>
	/// Maps local y from -775..775 linearly onto z -500..500: y=0 gives ratio 0.5 and z=0, y=387.5
	/// gives ratio 0.75 and z=250. Nothing is clamped, so y=1000 gives a ratio near 1.145 and z
	/// near 645.
	/// </summary>
	public static void setDepth(GameObject go)
	{
		Vector3 pos = go.transform.localPosition;
		float curY = pos.y;
		float ratio = (curY - minY) / (maxY - minY);
		float z = ratio * (maxD - minD) + minD;
		pos.z = z;
		go.transform.localPosition = pos;
	}

	public static void setBackGroundDepth(GameObject go)
	{
		Vector3 pos = go.transform.localPosition;		
		pos.z=510;	
		go.transform.localPosition = pos;
	}

}
