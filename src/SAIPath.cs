/*
 * Wraps MyAIPath with a small control surface: start a search toward a point or a transform, stop
 * it, and pause or resume movement without losing whether the unit was moving. While paused,
 * Update skips the base update entirely.
 */
using System;
using UnityEngine;

public class SAIPath : MyAIPath
{
    public SAIPath()
    {
    }


    /// <summary>
    /// Records that movement was on when pause ran, so regain switches canMove back on only in that
    /// case; a regain without a pause changes nothing.
    /// </summary>
    bool isMoving = false;

    bool isPase = false;

    public void startPathFinding(Vector3 targetPos)
    {
        try
        {
            this.targetPos = targetPos;
            // The transform target is cleared so the search goes to targetPos instead of an
            // earlier transform.
            this.target = null;
            canSearch = true;
            // SearchPath is scheduled through Unity's Invoke by name rather than called here, so
            // the string must match a method on this component.
            Invoke("SearchPath", 0f);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }


    public void startPathFinding(Transform target)
    {
        try
        {
            this.target = target;
            canSearch = true;
            Invoke("SearchPath", 0f);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }


    public void stopPathFinding()
    {
        canSearch = false;
        canMove = false;
    }


    public override void Update()
    {
        if (!isPase)
        {
            base.Update();
        }

    }


    public void pause()
    {

        isPase = true;
        if (canMove)
        {
            canMove = false;
            isMoving=true;
        }
    }

    public void regain()
    {
        isPase = false;
        if (isMoving)
        {
            canMove = true;
        }
        isMoving = false;
    }
}
