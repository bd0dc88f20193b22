/*
 * One row of the orc attack list. Setting OrcsItemData binds the icon, localized name, reward text
 * and reward icon, and IsLocked = true hides the attack button. The button checks that an attack
 * is allowed, opens the fight for the row's id and sends EnterFight to parent components.
 */
using System.Collections;
using UnityEngine;

public class OrcsItem : MonoBehaviour
{
    public UISprite IconSprite;
    public UILabel LabelName;
    public UILabel LabelReward;
    public UISprite RewardIcon;
    public GameObject AttackBtn;
    public UILabel LabelBtn;

    private Hashtable orcsItemData;
    private bool isLocked;

    public Hashtable OrcsItemData
    {
        get { return orcsItemData; }
        set { 
            orcsItemData = value;
            BindData();
        }
    }

    void Start()
    {
        LabelBtn.text = data.DTexts.getStrByTid("TID_NPC_ATTACK_BUTTON");
    }

    void BindData()
    {
        IconSprite.spriteName = "" + orcsItemData["img"];
        LabelName.text = data.DTexts.getStrByTid("" + orcsItemData["name"]);
        LabelReward.text = data.DTexts.getStrByTid("TID_MISSION_REWARD") + orcsItemData["rewardCount"];
        RewardIcon.spriteName = UIDataUtil.getResUIImgString("" + orcsItemData["rewardType"]);
    }

    public bool IsLocked
    {
        set { 
            isLocked = value;
            AttackBtn.SetActive(!isLocked);
        }
    }


    void OnBtnClick()
    {
        UIDataUtil.JudgeCanAttack(exceCanFight);
    }

    void exceCanFight(object o)
    {
        string cell_id = "" + orcsItemData["id"];
        // The id entry must parse as an int; the fight view receives the activity panel's close
        // function.
        UIDataUtil.goToFightView(true, string.Empty, System.Int32.Parse(cell_id), true, UIPActivity.self.clickCloseView);
        this.SendMessageUpwards("EnterFight", this);
    }
}
