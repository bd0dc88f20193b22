/*
 * Holds a movie clip and two private callback fields; no methods.
 */
using UnityEngine;

public class ExplosionRole : MonoBehaviour
{
    public MovieClipBehaviour _movieClip;
    private CallbackNoneParam finishGridAnCallback;
    private CallbackNoneParam eachFrameCallback;
}
