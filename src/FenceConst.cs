/*
 * Plays a one-shot construction animation over a map unit or a character and restores the unit's
 * visuals when it ends. init or initCharacter must run first to bind the target, reset the clip to
 * frame 1, hide it and subscribe enterFarme to frame events. play hides the unit's panel and
 * shadow and starts the clip; enterFarme detects the end, and finishGridMovieClip shows the unit
 * again and destroys this object.
 */
using UnityEngine;
using AniObject;
using Toolkit;
using pumpkin.events;
using pumpkin.swf;

/// <summary>
/// 升级城墙 地基 的动画
/// </summary>
public class FenceConst : MonoBehaviour
{
    public UIPanel points;
    /// <summary>
    /// upgrade时 新的地基
    /// </summary>
    public UISprite newSprite;
    /// <summary>
    /// upgrade时 旧地基
    /// </summary>
    public UISprite upSprite;

    public MovieClipBehaviour _movieClip;

    private SMapUnit mapUnit;
    private SFCharacter character;
    private bool isLastFrame = false;

    public Transform fenceConstPoint
    {
        get
        {
            // Null when there is no points panel or it has no children; otherwise a randomly
            // chosen child.
            if(points == null || points.transform.childCount == 0)
            {
                return null;
            }
            int randNum = NumEx.NextInt(0, points.transform.childCount - 1);
            return points.transform.GetChild(randNum);
        }
    }

    public void init(SMapUnit mapUnit)
    {
        this.mapUnit = mapUnit;
        _movieClip.movieClip.gotoAndStop(1);
        // The clip sits 20 units below the unit's tiled position.
        _movieClip.transform.localPosition = mapUnit.tiled.transform.localPosition - new Vector3(0f, 20f, 0f);

        // Walls use scale 1, and every other unit uses scale 2.
        if (mapUnit is Wall)
        {
            _movieClip.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            _movieClip.transform.localScale = new Vector3(2, 2, 1);
        }

        NGUITools.SetActive(_movieClip.gameObject, false);

        _movieClip.movieClip.addEventListener(CEvent.ENTER_FRAME, enterFarme);
    }

    public void initCharacter(SFCharacter character)
    {
        this.character = character;
        _movieClip.movieClip.gotoAndStop(1);
        _movieClip.transform.localScale = new Vector3(2, 2, 1);
        NGUITools.SetActive(_movieClip.gameObject, false);
        NGUITools.SetActive(newSprite.gameObject, false);
        NGUITools.SetActive(upSprite.gameObject, false);

        _movieClip.movieClip.addEventListener(CEvent.ENTER_FRAME, enterFarme);
    }

    public void play()
    {
        // Both branches run if both a unit and a character are bound; with neither, nothing plays.
        if(mapUnit != null)
        {
            GameObject mainPanel = mapUnit.mainPanel;
            SShadow shadow = mapUnit.shadowSprite;
            if(shadow != null)
            {
                NGUITools.SetActive(shadow.gameObject, false);
            }
            NGUITools.SetActive(mainPanel.gameObject, false);
            NGUITools.SetActive(newSprite.gameObject, false);
            NGUITools.SetActive(upSprite.gameObject, false);
            NGUITools.SetActive(_movieClip.gameObject, true);

            // Stopping at frame 1 before playing restarts the clip even if it was mid-run.
            _movieClip.movieClip.gotoAndStop(1);
            _movieClip.movieClip.gotoAndPlay(1);
        }

        if(character != null)
        {
            NGUITools.SetActive(_movieClip.gameObject, true);
            _movieClip.movieClip.gotoAndStop(1);
            _movieClip.movieClip.gotoAndPlay(1);
        }
    }

    private void enterFarme(CEvent e)
    {
        //最后一帧
        if (_movieClip.currentFrame == _movieClip.movieClip.totalFrames)
        {
            //如果是循环播放则等回到第一帧再结束
            if (_movieClip.movieClip.looping)
            {
                // A looping clip keeps running, so the end is taken as the next return to frame 1.
                isLastFrame = true;
            }
            else
            {
                finishGridMovieClip();
            }
        }
        //循环播放到第一帧
        if (_movieClip.currentFrame == 1 && isLastFrame)
        {
            isLastFrame = false;
            finishGridMovieClip();
        }
    }

    private void finishGridMovieClip()
    {
        NGUITools.SetActive(_movieClip.gameObject, false);
        if(mapUnit != null)
        {
            GameObject mainPanel = mapUnit.mainPanel;
            NGUITools.SetActive(mainPanel.gameObject, true);
            SShadow shadow = mapUnit.shadowSprite;
            if (shadow != null)
            {
                NGUITools.SetActive(shadow.gameObject, true);
            }
        }
        if(character != null)
        {
         
        }

        // Destroys this component's whole object, not just the clip.
        Destroy(gameObject);
    }
}
