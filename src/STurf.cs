/*
 * Asks SDepthManager to set this turf's depth.
 */
using UnityEngine;

public class STurf : MonoBehaviour
{
    public GameObject selfBody;
    public void setDepth()
    {
        SDepthManager.setTurfDepth(this);
    }
}
