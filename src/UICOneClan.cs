/*
 * Shows one clan inside a parent panel. preInitOneClanView finds or adds the view and hands it the
 * clan and the edit callback. initOneClanView fills the labels, buttons and member table from them
 * and from StorageStruct.my. A tap on a member goes to clickMember, which opens a visit panel
 * whose buttons send promote, expel or visit. Join and leave send their requests through
 * Net.Client, leave only after a confirm alert, and edit hands the clan to the callback.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// One clan: badge, name, description, points, members (CellClanMembers), and the buttons that
/// fit the player: join (no clan yet), leave or disband (own clan), edit (own clan's leader, when
/// an edit callback is given). Members can be visited; the leader can also promote or expel.
/// </summary>
public class UICOneClan : UIPBase
{
	public StAlliance oneClan;
	public UISprite iconSpr;
	public UILabel nameLab;
	public UILabel descLab;
	public UILabel pointsLab;
	public UILabel memberLab;
	public UILabel joinBtnLab;
	public UILabel leaveBtnLab;
	public UILabel editBtnLab;
	public GameObject joinBtnObj;
	public GameObject leaveBtnObj;
	public GameObject editBtnObj;
	public UITable memberTable;
	public GameObject prefableMember;

	private CallbackWithParam exceFunClickEdit;
	/// <summary>
	/// The player's own member entry, found only when the clan shown is the player's; null
	/// otherwise, which hides leave and edit and limits member taps to visits.
	/// </summary>
	private StAllianceMember selfMember;

	void OnClick() {}

	public override bool isAddScaleEffect()
	{
		return false;
	}

	public static GameObject preInitOneClanView(GameObject parent, GameObject selfPre, StAlliance clan, Vector3 pos, CallbackWithParam clickEdit)
	{
		// A view left under the parent by an earlier call is reused; a copy of the prefab is added
		// only when none is found.
		Transform tra = parent.transform.FindChild("Panel_OneClan");
		UICOneClan initView = null;
		if (tra != null) {
			initView = tra.GetComponent<UICOneClan>();
		}
		if (initView == null) {
			tra = NGUITools.AddChild(parent, selfPre).transform;
			initView = tra.GetComponent<UICOneClan>();
		}
		// Set before initOneClanView, which reads both.
		initView.oneClan = clan;
		initView.exceFunClickEdit = clickEdit;
		initView.initOneClanView();
		tra.localPosition = pos;
		// This fixed name is what lets the next call find the view again.
		tra.name = "Panel_OneClan";
		return tra.gameObject;
	}

	public void initOneClanView()
	{
		if (oneClan == null) {
			return;
		}
		// An alliance id of 0 or less counts as no clan.
		bool hasAC = StorageStruct.my.alliance != null && StorageStruct.my.alliance.id > 0;
		bool isMy = hasAC && StorageStruct.my.alliance.id == oneClan.id;
		selfMember = isMy ? oneClan.getMemberForSelf() : null;
		UIDataUtil.setUIImgAutoScale(iconSpr, UIOwnerAC.getClanIconImgStr(oneClan.icon), 0, 0);
		nameLab.text = oneClan.name;
		descLab.text = oneClan.desc;
		pointsLab.text = oneClan.allPoints + string.Empty;
		memberLab.text = data.DTexts.getStrByTid("TID_CLAN_MEMBERS") + " " + oneClan.curMemberNum + " / " + oneClan.maxMemberNum();
		joinBtnLab.text = data.DTexts.getStrByTid("TID_JOIN_ALLIANCE_TAB");
		leaveBtnLab.text = data.DTexts.getStrByTid("TID_tuichu");
		editBtnLab.text = data.DTexts.getStrByTid("TID_BUTTON_EDIT");
		// The join button depends only on the player having no clan, so it shows on any clan they
		// open.
		joinBtnObj.SetActive(!hasAC);
		leaveBtnObj.SetActive(selfMember != null);
		editBtnObj.SetActive(selfMember != null && selfMember.post == 1 && exceFunClickEdit != null);
		ArrayList members = oneClan.getMembersByTop();
		// A null member list becomes empty, so the table is still rebuilt, from an empty list.
		UIScrollList.reListForTable(memberTable, prefableMember, members != null ? members : new ArrayList(), typeof(CellClanMembers), memberView);
		// Shown only after filling; with no clan the method returns early and leaves visibility as
		// it was.
		gameObject.SetActive(true);
	}

	private void memberView(GameObject obj, object o)
	{
		CellClanMembers ccm = obj.GetComponent<CellClanMembers>();
		ccm.clanMenber = (StAllianceMember)o;
		ccm.initClanMemberView(clickMember);
	}

	/// <summary>
	/// Another member: a higher-ranked player (lower post) may promote or expel, others visit.
	/// </summary>
	private void clickMember(object o)
	{
		// The cell passes itself, so the member is read from it; a tap on the player's own row
		// does nothing.
		StAllianceMember m = ((CellClanMembers)o).clanMenber;
		if (m.userId == StorageStruct.my.id) {
			return;
		}
		// A player at post 1 tapping a member at post 3 gets promote and expel. A player at an
		// equal or higher post, or one outside the clan, only gets visit.
		if (selfMember != null && selfMember.post < m.post) {
			UIPVisit.self.initVisitView(m.userName, data.DTexts.getStrByTid("TID_BUTTON_PROMOTE"), data.DTexts.getStrByTid("TID_BUTTON_KICK"),
				promoteMember, m, expelMember, m, false);
		} else {
			UIPVisit.self.initVisitView(m.userName, data.DTexts.getStrByTid("TID_VISIT_BUTTON"), visitMember, m.userId);
		}
	}

	private void visitMember(object o)
	{
		UIDataUtil.goToVisitTargetView((int)o);
	}

	private void promoteMember(object o)
	{
		StAllianceMember m = (StAllianceMember)o;
		// Asks for the member's post minus one, so post 3 becomes 2.
		Net.Client().upgradeMember(m.userId, m.post - 1);
	}

	private void expelMember(object o)
	{
		Net.Client().expelMember(((StAllianceMember)o).userId);
	}

	private void clickJoinBtn()
	{
		Net.Client().joinAlliance(oneClan.id);
	}

	private void clickEditBtn()
	{
		if (exceFunClickEdit != null) {
			exceFunClickEdit(oneClan);
		}
	}

	/// <summary>
	/// The last member disbands the clan; anyone else leaves it.
	/// </summary>
	private void clickLeaveBtn()
	{
		UIPAlert.self.initView(data.DTexts.getStrByTid("TID_tuichu"), "TID_ALLIANCE_LEAVE_CONFIRM", sureLeave, null);
	}

	private void sureLeave(object o)
	{
		// A count of 1 or less means the player is the last member, so the clan is disbanded.
		if (oneClan.curMemberNum <= 1) {
			Net.Client().disbandAlliance();
		} else {
			Net.Client().quitAlliance();
		}
	}
}
