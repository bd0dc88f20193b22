/*
 * Drives a role sprite's SWF animation through a MovieClipBehaviour. init binds the clip and an
 * ENTER_FRAME listener. play, attack, run and the other actions pick a symbol name from direction,
 * action and level, set the rate and loop flag, and restart the clip. Left-facing directions reuse
 * the right-facing symbols and are mirrored by a 180° Y turn. The frame listener runs a per-frame
 * callback and reports each finished pass through a second callback. init must run before the
 * action methods, which return early while mc is null.
 */
using System;
using UnityEngine;
using Toolkit;
using pumpkin.events;
using pumpkin.display;
using pumpkin.swf;

public class ERole : MonoBehaviour
{
    #region 参数
    /// <summary>
    /// Base values passed to mc.setFrame. attack and run scale theirs by a speed bonus, while cheer
    /// and trap reuse jumpFps.
    /// </summary>
    public int attackFps = 4;
    public int runFps = 12;
    public int idleFps = 2;
    public int jumpFps = 15;
    public int attackType = 1;

    public MovieClipBehaviour _movieClip;
    public MovieClip mc;

    public Vector3 m_pos = Vector3.zero;
    public Vector3 m_jumpPos = Vector3.zero;
    /// <summary>
    /// Backing fields for direct and action. The action methods write these fields directly and
    /// call playAction once, because going through the properties would replay the animation on
    /// each assignment.
    /// </summary>
    private Utl.Direction _dir;
    private Action _action = Action.idle;
    public int _lev;
    public enum Action
    {
        idle,
        attack,
        cheer,
        jump,
        run,
        trap,
        collect,
        dead
    }

    /// <summary>
    /// Last symbol name set, so playAction can skip setSymbolName when the name has not changed.
    /// </summary>
    string oldName = string.Empty;

    // 循环/重复的 动画，放在和播放时回调
    private CallbackNoneParam finishGridAnCallback;
    private CallbackNoneParam eachFrameCallback;


    private bool isFinsishInit;
    private bool isFinishLoadSwf;
    #endregion

    public int lev
    {
        get
        {
            // Low-resource mode forces level 1 whatever was stored, so every symbol name then ends
            // in "_1".
            if (SCfg.isLowResource)
                return 1;
            else
            return _lev;
        }
        set
        {
            _lev = value;
        }
    }

    public void resetAttackType()
    {
    }

    void Start()
    {
        // Runs once; a second call, including the one made by init, keeps the first recorded
        // position.
        if (isFinsishInit)
        {
            return;
        }
        m_pos = transform.localPosition;
        m_jumpPos = m_pos + Vector3.up * 50;
        isFinsishInit = true;
    }
    public MovieClipBehaviour movieclip
    {   
        get
        {
            // Looked up lazily and cached. It stays null if the object has no MovieClipBehaviour,
            // and the action methods then return early.
            if (_movieClip == null)
            {
                _movieClip = GetComponent<MovieClipBehaviour>();
            }
            return _movieClip;
        }
    }
    public void init(string name, int lev, CallbackNoneParam frameCallback, CallbackNoneParam finishGridAnCallback)
    {
        // Start is called explicitly so m_pos is recorded even if init runs before Unity calls
        // Start; the role is then moved back to that position.
        Start();
        this.transform.localPosition = m_pos;
        this.lev = lev;
        if (mc != null)
        {
            mc.removeEventListener(CEvent.ENTER_FRAME, this.enterFarme);
        }
        mc = movieclip.movieClip;
        this.eachFrameCallback = frameCallback;
        this.finishGridAnCallback = finishGridAnCallback;
        // Any listener from an earlier init is removed above, so only one listener stays on mc.
        mc.addEventListener(CEvent.ENTER_FRAME, this.enterFarme);
    }

    bool isLastFrame;

    private void enterFarme(CEvent e)
    {
        if (eachFrameCallback != null)
        {
            eachFrameCallback();
        }
        // A non-looping clip calls finishGridAnCallback when its last frame is shown; a looping
        // clip only sets isLastFrame here.
        if (mc.currentFrame == mc.totalFrames)
        {
            //播放完成回调
            if (mc.looping)
            {
                isLastFrame = true;
            }
            else
            {
                if (finishGridAnCallback != null)
                {
                    finishGridAnCallback();
                }
            }

        }
        // For a looping clip, the finish callback fires when playback wraps back to frame 1 after
        // a last frame, so it runs once per loop.
        if (mc.currentFrame == 1 && isLastFrame)
        {
            isLastFrame = false;
            if (finishGridAnCallback != null)
            {
                finishGridAnCallback();
            }
        }

    }

    #region 方向 - direct
    public Utl.Direction direct
    {
        get
        {
            return _dir;
        }
        set
        {
            _dir = value;
            playAction();
        }
    }
    #endregion

    #region 动作 - action
    public Action action
    {
        get
        {
            return _action;
        }
        set
        {
            _action = value;
            playAction();
        }
    }

    #region 播放动作 - playAction
    private void playAction()
    {
        try
        {
            // A level of 0 or less leaves the clip untouched.
            if (lev <= 0)
            {
                return;
            }
            string name = string.Empty;
            int scale = 1;

            #region 方向
            // Left variants reuse the right symbol names with scale -1; unknown directions fall
            // back to "Right".
            switch (_dir)
            {
                case Utl.Direction.left:
                    scale = -1;
                    name = "Right";
                    break;
                case Utl.Direction.right:
                    scale = 1;
                    name = "Right";
                    break;
                case Utl.Direction.leftBack:
                    scale = -1;
                    name = "RightDown";
                    break;
                case Utl.Direction.rightBack:
                    scale = 1;
                    name = "RightDown";
                    break;
                case Utl.Direction.leftForward:
                    scale = -1;
                    name = "RightUp";
                    break;
                case Utl.Direction.rightForward:
                    scale = 1;
                    name = "RightUp";
                    break;
                default:
                    scale = 1;
                    name = "Right";
                    break;
            }
            #endregion

            #region 动作
            switch (_action)
            {
                case Action.attack:
                    name += "Attack_" + attackType;

                    break;
                case Action.cheer:
                    name += "Cheer";
                    break;
                case Action.idle:
                    name += "Idle";
                    break;
                case Action.jump:
                    name += "Jump";
                    break;
                case Action.run:
                    name += "Run";
                    break;
                case Action.trap:
                    name += "Trap";
                    break;
                case Action.collect:
                    name += "Collect";
                    break;
                default:
                    // Action.dead reaches this default and returns, so dead() changes no symbol.
                    return;
            }
            #endregion
            // Example: leftBack and attack, with attackType 2 and level 3, give
            // "RightDownAttack_2_3" with scale -1.
            name = name + "_" + lev;

            if (oldName != name)
            {
                mc.setSymbolName(name);
            }

            oldName = name;
            // The clip restarts at frame 1 even when the name is unchanged.
            mc.gotoAndPlay(1);

            if (scale == 1)
            {
                transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                // Scale -1 is applied as a 180° Y rotation, mirroring the right-facing art.
                transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }

            movieclip.Update();
        }
        catch (Exception e)
        {
            // Any exception while switching, such as mc still being null, is only logged as a
            // warning.
            Debug.LogWarning(e);
        }
    }
    #endregion

    #endregion

    #region API接口
    /// <summary>
    /// 播放动作 接口
    /// </summary>
    public void play(Utl.Direction dir, string mcName, bool isLoop)
    {
        if (lev <= 0)
        {
            return;
        }
        string name = string.Empty;
        mc.looping = isLoop;

        int scale = 1;

        switch (dir)
        {
            case Utl.Direction.left:
                scale = -1;
                name = "Right";
                break;
            case Utl.Direction.right:
                scale = 1;
                name = "Right";
                break;
            case Utl.Direction.leftBack:
                scale = -1;
                name = "RightDown";
                break;
            case Utl.Direction.rightBack:
                scale = 1;
                name = "RightDown";
                break;
            case Utl.Direction.leftForward:
                scale = -1;
                name = "RightUp";
                break;
            case Utl.Direction.rightForward:
                scale = 1;
                name = "RightUp";
                break;
            default:
                scale = 1;
                name = "Right";
                break;
        }
        // mcName is appended as given; for example, right, "Jump" and level 2 give "RightJump_2".
        // Unlike playAction, setSymbolName runs even when the name is unchanged.
        name += mcName;
        name = name + "_" + lev;

        mc.setSymbolName(name);

        oldName = name;
        mc.gotoAndPlay(1);
        if (scale == 1)
        {
            transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
        else
        {
            transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
    }

    public void attack(Utl.Direction dir, float attackSpeedAdd = 0, bool isLoop = false)
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this._dir = dir;
        _action = Action.attack;
        // Example: attackFps 4 with attackSpeedAdd 0.05 gives 4 × 1.5 = 6; with 0.03 it gives 5.2,
        // truncated to 5.
        mc.setFrame((int)(attackFps * (1 + 10 * attackSpeedAdd)));
        mc.looping = isLoop;
        playAction();
    }

    public void run(Utl.Direction dir,  float speedAdd = 0)
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this._dir = dir;
        _action = Action.run;
        // runFps 12 with speedAdd 0.1 gives 12 × 2 = 24; run always loops.
        mc.setFrame((int)(runFps * (1 + 10 * speedAdd)));
        mc.looping = true;
        playAction();
    }
    /// <summary>
    /// 闲置
    /// </summary>
    public void idle(Utl.Direction dir)
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this._dir = dir;
        _action = Action.idle;
        mc.looping = true;
        mc.setFrame(idleFps);
        playAction();
    }
    /// <summary>
    /// 死亡
    /// </summary>
    public void dead(Utl.Direction dir)
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this._dir = dir;
        _action = Action.dead;
        playAction();
    }
    public void jump(Utl.Direction dir)
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this._dir = dir;
        _action = Action.jump;
        mc.setFrame(jumpFps);
        mc.looping = false;
        playAction();
    }
    public void cheer(Utl.Direction dir)
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this._dir = dir;
        _action = Action.cheer;
        mc.setFrame(jumpFps);
        mc.looping = false;
        playAction();
    }
    public void trap(Utl.Direction dir)
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this._dir = dir;
        _action = Action.trap;
        mc.setFrame(jumpFps);
        mc.looping = false;
        playAction();
    }

    public void collect(Utl.Direction dir)
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this._dir = dir;
        _action = Action.collect;
        // Unlike the other actions, collect also sets the behaviour's own fps and loop flag, not
        // only the clip's.
        movieclip.fps = attackFps;
        mc.setFrame(attackFps);
        movieclip.loop = true;
        mc.looping = true;
        playAction();
    }

    public void stop()
    {
        if (movieclip == null || mc == null)
        {
            return;
        }
        this.mc.stop();
        this.movieclip.currentFrame = 1;
    }
    #endregion
}
