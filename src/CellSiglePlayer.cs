/*
 * Shows one single-player stage in a list: a lock state, the stage title, a star row and, once
 * chosen, an attack button. The owner must assign localNpc and myNpc and then call initView.
 * initView takes a type and an optional callback, and then lays out the lock state, the selection
 * and the stars. A choose click does not change the selection itself. It passes this cell to the
 * callback, and the callback is expected to call changeChooseState.
 */
using UnityEngine;
using CocService;

public class CellSiglePlayer : UIEventListener
{
    public UILabel titleLab;
    public UILabel btnLab;
    public GameObject lockObj,
        openObj,
        attackBtnObj,
        btnXbImgObj,
        starGroup;
    /// <summary>
    /// The player's record for this stage. When it is null, setStarState does nothing and the
    /// attack button shows whenever the cell is chosen.
    /// </summary>
    public NNpc myNpc;
    /// <summary>
    /// The stage definition. If it is still null when initView runs, the whole cell is hidden and
    /// nothing else is set up.
    /// </summary>
    public Database.Npc localNpc;

    bool _isChoosed = false;
    /// <summary>
    /// Stored by initView and called with this cell by clickToChoosePvE.
    /// </summary>
    CallbackWithParam exceFunWhenChoose = null;

    string star_light = "fubeng_xingxing_01";
    string star_black = "fubeng_xingxing_03";
    bool isLock = true;

    void OnClick()
    {

    }

    /** 0-lock 1-noChoose 2-choosed */
    public bool isChoosed
    {
        set
        {
            _isChoosed = value;
        }
        get
        {
            return _isChoosed;
        }
    }

    /// <summary>
    /// A type of 0 locks the cell and a type of 2 marks it chosen. Any other value, such as 1,
    /// leaves it open and not chosen.
    /// </summary>
    public void initView(int type, CallbackWithParam cnp = null)
    {
        if(localNpc == null)
		{
			this.gameObject.SetActive(false);
			return;
		}
		
        exceFunWhenChoose = cnp;

        btnLab.text = data.DTexts.getStrByTid("TID_TUTORIAL_ATTACK_NPC_BUTTON");
        isLock = (type == 0) ? true : false;
        // The choice flag comes from the type alone, so it is not tied to the lock flag.
        isChoosed = (type == 2) ? true : false;
        titleLab.text = data.DTexts.getStrByTid(localNpc.TID);

        initStateView();
        refreshView();
        setStarState();
    }

    void initStateView()
    {
        lockObj.SetActive(isLock);
        openObj.SetActive(!isLock);
        starGroup.SetActive(!isLock);
        // Locked cells hide the open content and the stars, so the title drops to y 75. Open cells
        // keep it at y 95, above the star row.
        if(isLock)
        {
            titleLab.transform.localPosition = new Vector3(0, 75, -1);
        }
        else
        {
            titleLab.transform.localPosition = new Vector3(0, 95, -1);
        }
    }

    public void refreshView()
    {
        bool isShowAttckBtn = true;
        if (myNpc != null)
        {
            // A stage with 3 stars hides the attack button. For example, a chosen stage with 2
            // stars shows both objects, while one with 3 stars shows only btnXbImgObj.
            isShowAttckBtn = (myNpc.star == 3) ? false : true;
        }
        attackBtnObj.SetActive(isShowAttckBtn && isChoosed);
        btnXbImgObj.SetActive(isChoosed);
    }

    public void changeChooseState()
    {
        isChoosed = !isChoosed;
        refreshView();
    }

    void setStarState()
    {
        if (myNpc != null)
        {
            // Stars are matched by child name. At 1 star only "000" is lit, at 2 stars "000" and
            // "001" are lit, and at 3 stars every child is lit. Any other count, 0 included,
            // darkens them all. Every child is made active after its sprite is set.
            int count = starGroup.transform.GetChildCount();
            for (int i = 0; i < count; i++)
            {
                Transform childTF = starGroup.transform.GetChild(i);
                UISprite childSpt = childTF.GetComponent<UISprite>();
                switch (myNpc.star)
                {
                    case 1:
                        if ("000".Equals(childTF.name))
                        {
                            childSpt.spriteName = star_light;
                        }
                        else
                        {
                            childSpt.spriteName = star_black;
                        }
                        break;
                    case 2:
                        if ("000".Equals(childTF.name) || "001".Equals(childTF.name))
                        {
                            childSpt.spriteName = star_light;
                        }
                        else
                        {
                            childSpt.spriteName = star_black;
                        }
                        break;
                    case 3:
                        {
                            childSpt.spriteName = star_light;
                            break;
                        }
                    default:
                        childSpt.spriteName = star_black;
                        break;
                }
                childTF.gameObject.SetActive(true);
            }
        }
    }

    void clickToAttackPvE()
    {
        // Opens the fight view with this stage's NPC ID.
        UIDataUtil.goToFightView(true, string.Empty, localNpc.ID, true);
    }

    void clickToChoosePvE()
    {
        // The click does nothing while the guide's isOnClick check rejects this object.
        if (!UIPGuide.self.isOnClick(gameObject))
        {
            return;
        }
        if (exceFunWhenChoose != null)
        {
            exceFunWhenChoose(this);
        }
    }
}
