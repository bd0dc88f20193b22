/*
 * Shows the heads-up panel for watching a recorded attack. initSelfView needs
 * StorageStruct.targert.stAttackReport and closes the panel without it. Otherwise it resets the
 * stars and damage and loads the report's duration, capped at 240000 ms. goStateTimer, which
 * UIPCloud calls once the cloud has opened, starts the battle playback and a per-second countdown
 * that ends the battle after zero. refreshTopLeftView updates the damage and, when the star count
 * rises, flies a star to its slot before redrawing the row.
 */
using UnityEngine;
using data;

public class UIPReplayAttack : UIPBase
{
    public static UIPReplayAttack self;

    public GameObject topLTRate;
    public GameObject topLTStar;
    public GameObject botMoveStar;

    public UILabel topLeftPerMs;
    public UILabel topLeftPer;
    public UILabel topTimeMS;
    public UILabel topTimes;
    public UILabel topReplay;
    public UILabel btnReturnHomeLab;

    private int starNum;
    private long timeL;
    /// <summary>
    /// Guards goStateTimer, so playback and the countdown start only once after each initSelfView.
    /// </summary>
    private bool isTimer;

    public UIPReplayAttack()
    {
        self = this;
    }


    public override bool isAddBoxCollider()
    {
        return false;
    }
    public override bool isAddScaleEffect()
    {
        return false;
    }


    public override void initSelfView()
    {
        if (StorageStruct.targert.stAttackReport == null )
        { 
            clickCloseView();
            return;
        }

        base.initSelfView();

        botMoveStar.SetActive(false);

        this.topTimeMS.text = data.DTexts.getStrByTid("TID_REPLAY_TIME");
        this.topLeftPerMs.text = data.DTexts.getStrByTid("TID_OVERALL_DAMAGE");
        this.btnReturnHomeLab.text = data.DTexts.getStrByTid("TID_BUTTON_HOME");
        this.topReplay.text = data.DTexts.getStrByTid("TID_BUTTON_REPLAY");
           
        this.starNum = 0;
        setLeftStarViewByNum();
        refreshTopLeftView(0, 0);
        
        this.timeL = StorageStruct.targert.stAttackReport.attackSumTime;
        // Caps the replay clock at 240000 ms, which is four minutes.
        if (this.timeL > 240000)
        {
            this.timeL = 240000;
        }
        this.topTimes.text = UIDataUtil.getTimeStrMS( this.timeL , false );
        this.isTimer = false;
    }

    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        // Stops the countdown when the panel closes.
        CancelInvoke("attackTimeChange");
    }
    private void clickToGoHome()
    {
        attackEnd();
		UIDataUtil.goToSelfView(clickCloseView, true);
    }
	

    private void setLeftStarViewByNum()
    {
        // Children whose index is below starNum get the first sprite name and the rest get the
        // second; the moving star's child is skipped but still counts toward the index.
        int childS = topLTStar.transform.GetChildCount();
        string nodN = "Sprite_MoveStar";
        for (int i = 0; i < childS; i++)
        {
            Transform childTr = topLTStar.transform.GetChild(i);
            UISprite stT = childTr.GetComponent<UISprite>();
            if (nodN.Equals(childTr.name))
            {
                continue;
            }
            if (i < this.starNum)
            {
                stT.spriteName = "fubeng_xingxing_01";
            }
            else
            {
                stT.spriteName = "fubeng_xingxing_03";
            }
        }
    }
    public void refreshTopLeftView( int rate , int stNum )
    {
        this.topLeftPer.text = rate + "%";
        // The star animation runs only when the count rises; an equal or lower count is just
        // stored.
        bool isinvok = this.starNum < stNum;
        this.starNum = stNum;
        if (isinvok)
        {
            moveStar();
        }
    }

    #region 播放move星星

    private void moveStar()
    {
		UIDataUtil.addScaleEffect( botMoveStar , gameObject , "finishScaleWhenMoveStar" );
        botMoveStar.SetActive(true);
    }

    void finishScaleWhenMoveStar()
    {
        // Looks for the child named Sprite_ followed by the star count, such as Sprite_2 for two
        // stars; without such a child the animation finishes at once.
        string fkn = "Sprite_" + this.starNum;
        GameObject tf = null;
        int childS = topLTStar.transform.GetChildCount();
        for (int i = 0; i < childS; i++)
        {
            Transform childTr = topLTStar.transform.GetChild(i);
            if (fkn.Equals(childTr.name))
            {
                tf = childTr.gameObject;
                break;
            }
        }
        if (tf == null)
        {
            finishPosWhenMoveStar();
            return;
        }
        TweenPosition tw = botMoveStar.GetComponent<TweenPosition>();
        // The tween is created on first use and reused after that. It moves from the star's
        // current position to the slot, and its finish callback runs finishPosWhenMoveStar.
        if (tw == null)
        {
            tw = botMoveStar.AddComponent<TweenPosition>();
            tw.eventReceiver = gameObject;
            tw.callWhenFinished = "finishPosWhenMoveStar";
        }
        tw.from = botMoveStar.transform.localPosition;

        tw.to = tf.transform.localPosition;
        tw.Reset();
        tw.Play(true);
    }

    void finishPosWhenMoveStar()
    {
        // Restores the moving star's start position and scale so the next animation begins from
        // the same place, then redraws the row with the new count.
        botMoveStar.transform.localPosition = new Vector3(444, -150, 0);
        botMoveStar.transform.localScale = new Vector3(66, 64, 1);
        botMoveStar.SetActive(false);
        setLeftStarViewByNum();
    }

    #endregion

    public void goStateTimer()
    {
        if (!isTimer)
        {
            SCfg.self.battle.playBack(StorageStruct.targert.stAttackReport);
            // The first tick runs immediately. With 3000 ms left it shows 2000, then 1000 and 0;
            // the tick after that stops the countdown and ends the battle.
            InvokeRepeating("attackTimeChange", 0, 1);
            isTimer = true;
        }
    }

    private void attackTimeChange()
    {
        this.timeL -= 1000;
        
        if (this.timeL >= 0)
        {
            this.topTimes.text = UIDataUtil.getTimeStrMS( this.timeL , false );
        }
        else
        {
		    CancelInvoke("attackTimeChange");
		    attackEnd();
        }
    }

    void attackEnd()
    {
        SCfg.self.battle.end();
    }

}
