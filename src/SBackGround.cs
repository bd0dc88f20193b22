using System;
using UnityEngine;

public class SBackGround : UIEventListener
{
    private float timeCount = 0.3f;
    private bool isDrag;

    public CallbackWithParam onClickCallback;
    private float minFps;
    private bool m_isPressed;
    private bool isLowFps;
    public SBackGround()
    {
        
    }

    private bool ignorDrag;


    void Start()
    {
        SDepthManager.setBackGroundDepth(this.gameObject);
    }



    void OnClick()
    {
        if (GLVar.currMode == GLVar.Mode.fight && Main.fps < minFps)
        {
            this.isLowFps = true;
            CancelInvoke("LongPress");
            UIDataUtil.noticeInfo("TID_zhenlvguodi",Color.red);
            this.OnPress(false);
            Invoke("setFpsFlg", 2f);
            return;
        }
        if (isDrag && !ignorDrag)
        {
            isDrag = false;
            return;
        }

        if (!UIPGuide.self.isOnClick(gameObject))
        {
            return;
        }
        
        if (onClickCallback != null)
        {
#if UNITY_IOS
            if(MyMainCamera.lastHit.point.ToString()!="(NaN, NaN, NaN)")
            {
                onClickCallback(MyMainCamera.lastHit);
            }
#else
            onClickCallback(MyMainCamera.lastHit);
#endif
        }
    }

    void OnDrag(Vector2 delta)
    {

        float len = delta.magnitude;
        if (len < 2f)
        {
            return;
        }
        if (!ignorDrag)
        {
            isDrag = true;
            CancelInvoke("LongPress");
        }
    }

    private void setFpsFlg()
    {
        this.isLowFps = false;
    }


    void OnPress(bool isPressed)
    {
        GLVar.lastClickTime = DateTime.Now.ToFileTime();
        if (isPressed)
        {
            if (GLVar.currMode != GLVar.Mode.fight) return;

            if (Main.fps < minFps || isLowFps)
            {
                this.isLowFps = true;
                CancelInvoke("LongPress");
                UIDataUtil.noticeInfo("TID_zhenlvguodi", Color.red);
                this.OnPress(false);
                Invoke("setFpsFlg", 2f);
                return;
            }
            m_isPressed = true;
            ignorDrag = false;
            timeCount = 0.3f;
            if (!IsInvoking("LongPress")) Invoke("LongPress", timeCount);
        }
        else
        {
            m_isPressed = false;
            ignorDrag = false;
            CancelInvoke("LongPress");
            Invoke("panelScreemProc", 0.3f);
        }
    }

    void panelScreemProc()
    {
        SCfg.self.panelScreemProc.SetActive(true);
    }

    void LongPress()
    {
        if (!m_isPressed || isDrag) return;
        
        MyMainCamera camera = SCfg.self.mainCamera.GetComponent<MyMainCamera>();
        if (!camera.enabled)
        {
            OnPress(false);
            return;
        }

        OnClick();
        ignorDrag = true;

        SCfg.self.panelScreemProc.SetActive(false);


        timeCount = 0.2f;
        Invoke("LongPress", timeCount);
    }


    private void OnClickZhedan()
    {
        if (GLVar.currMode != GLVar.Mode.normal)
        {
            return;
        }
        if (onClickCallback != null)
        {
#if UNITY_IOS
            if (MyMainCamera.lastHit.point.ToString() != "(NaN, NaN, NaN)")
            {
                onClickCallback(MyMainCamera.lastHit);
            }
#else
            onClickCallback(MyMainCamera.lastHit);
#endif

        }
    }


}
