/*
 * Shows one attack-history entry as a row: name, clan name, points, a clan icon only when the clan
 * name is non-empty, and a defense or offense icon chosen by isAttack. Clicking passes the entry's
 * user name, not the cell, to the stored callback.
 */
using CocService;
using System;

public class CellAssignTarget : UIEventListener
{
	public UILabel targetName;
	public UILabel targetClanName;
	public UILabel targetPoint;
	public UISprite targetClanIconSpr;
	public UISprite stateSpr;
	public UnityEngine.GameObject targetClanObj;
	private NAttackHistory oneTargetEntity = null;
	private CallbackWithParam exceFunOnClick;
	private string defImg = "icon_defense";
	private string offeImg = "icon_offense";
	public CellAssignTarget()
	{
	}
	
	private void OnClick()
	{
		if (exceFunOnClick != null && oneTargetEntity != null) {
			exceFunOnClick(oneTargetEntity.userName);
		}
	}
	
	public void initCellAssignTargetView(NAttackHistory data_entity, CallbackWithParam exceFunWhenClick)
	{
		oneTargetEntity = data_entity;
		exceFunOnClick = exceFunWhenClick;
		// A null entry hides the row, and OnClick then does nothing because it also checks the
		// entry.
		if (oneTargetEntity != null) {
			targetName.text = oneTargetEntity.userName;
			targetClanName.text = oneTargetEntity.allianceName;
			targetPoint.text = oneTargetEntity.point + string.Empty;
			
			// An empty alliance name means no clan, so the clan icon is not loaded and its holder
			// is hidden.
			bool isHasClan = !string.Empty.Equals(oneTargetEntity.allianceName);
			if (isHasClan) {
				string targetClanIconImgStr = UIOwnerAC.getClanIconImgStr(oneTargetEntity.allianceIcon);
				UIDataUtil.setUIImgAutoScale(targetClanIconSpr, targetClanIconImgStr, 40, 30);
			}
			targetClanObj.SetActive(isHasClan);
			
			string stateImg = defImg;
			if (oneTargetEntity.isAttack) {
				stateImg = offeImg;
			}
			UIDataUtil.setUIImgAutoScale(stateSpr, stateImg, 0, 0);
		} else {
			gameObject.SetActive(false);
		}
	}
}
