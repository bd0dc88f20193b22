/*
 * A trap whose main panel stays hidden until shown; palyAttack reveals it or replays the idle
 * animation, then calls doAttack by name one second later.
 */
using UnityEngine;
using Toolkit;

public class Mine : STrap
{
    private bool isShow = false;
    public void palyDial()//动画
    {
        sRole.trapldle();
    }

    public void palyAttack()
    {
        if (!isShow)
        {
            show();
        }
        else
        {
            palyDial();
        }
        Invoke("doAttack", 1.0f);
    }

    public void show()
    {
        if(!isShow)
        {
            NGUITools.SetActive(mainPanel.gameObject, true);
            isShow = true;
            palyDial();
        }
    }

    public void hide()
    {
        isShow = false;
        NGUITools.SetActive(mainPanel.gameObject, false);
    }


}
