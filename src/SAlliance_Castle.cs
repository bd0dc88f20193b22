/*
 * Positions and skins the alliance castle, shows the alliance icon, and releases alliance troops
 * during a battle. palyAttack runs at most once until initLocalPosition resets isAttack. It sends
 * a request through FData, takes the user's allianceCharacters list and starts deployCharacter,
 * which places one troop at the door every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;
using Database;

public class SAlliance_Castle : SBuilding {
	public UISprite icon;
	public UISprite promptImg;

	private bool isAttack=true;
	private ArrayList list=new ArrayList();

	public void initLocalPosition() {
		isAttack=true;
		if(initXY==Vector3.zero) {
			int cy=777-tiled._num*21;
			transform.localPosition=new Vector3(0,cy,0);
		}else {
			sfWorker=null;
			if(mainPanel!=null) {
				NGUITools.SetActive(mainPanel.gameObject,true);
			}
			if(rangePanel!=null) {
				Destroy(rangePanel.gameObject);
			}
			if(minRangePanel!=null) {
				Destroy(minRangePanel.gameObject);
			}
			if(shadowSprite!=null) {
				NGUITools.SetActive(shadowSprite.gameObject,true);
			}
			if(progressBar!=null) {
				progressBar.hide();
			}
			Transform t=transform.Find("Fence_const");
			if(t!=null) {
				Destroy(t.gameObject);
			}
			
			if(Obstacle!=null) {
				NGUITools.SetActive(Obstacle,true);
			}
			if(ruinsSprite!=null) {
				NGUITools.SetActive(ruinsSprite.gameObject,false);
			}
			
			transform.localPosition=initXY;
			isClick=true;
			isDrag=true;
		}
		NGUITools.SetActive(gameObject,true);
		mapXY=Vector2.zero;
	}

	public void init() {
		StAlliance sa=STown.stUser.alliance;
		// The icon shows only when the user is in an alliance with a positive id and the castle
		// level is above zero.
		if(sa!=null && sa.id>0 && stBuilding.lvl>0) {
			string num=UIOwnerAC.getClanIconImgStr(sa.icon);
			icon.spriteName=num;
			NGUITools.SetActive(icon.gameObject,true);
		}else {
			NGUITools.SetActive(icon.gameObject,false);
		}
	}

	public void palyAttack() {
		if(isAttack) {
			isAttack=false;
			FData.sendAllianceCharacter();
			list=STown.stUser.allianceCharacters;
			deployCharacter();
		}
	}

	public void deployCharacter() {

		// Each call deploys one troop from the first entry with a positive num, decrements that
		// count and reschedules itself by name. With counts 2 and 1 it deploys three troops 0.2
		// seconds apart, then a fourth call finds none and the chain stops.
		foreach(StCharacter sc in list) {
			int num=sc.num;
			if(num>0) {
				Character dc=data.DCharacters.getByGidAndLvl(sc.characterId,sc.lvl);
				SCfg.self.battle.deployCharacter(dc.Name,dc.Lvl,door.transform.position,(FOffense)null,SCfg.self.battle.defense,STown.stUser.alliance.icon,true);
				// list refers to the user's own list, so the decrement changes the stored counts
				// too.
				sc.num--;
				base.Invoke("deployCharacter",0.2f);
				return;
			}
		}

	}

	public void setImg(GameObject mainPanel) {
		Transform mainSprite=mainPanel.transform.Find("mainSprite");
		if(mainSprite!=null) {
			UISprite us=mainSprite.GetComponent<UISprite>();
			string s="Alliance Castle_alliance_castle_lvl";
			int level=lvl;
			if(SCfg.isReduceResource) {
				// Reduced-resource mode shows level 4 art for every built level and keeps level 0
				// as it is.
				s+=(lvl>0?4:0);
				level=(lvl>0?4:0);
			}else {
				s+=lvl;
			}
			us.spriteName=s;
			Vector3 scale=Vector3.zero;
			switch(level) {
			case 0:
				scale=new Vector3(105,112,0);
				break;
			case 1:
				scale=new Vector3(92,112,0);
				break;
			case 2:
				scale=new Vector3(92,117,0);
				break;
			case 3:
				scale=new Vector3(108,128,0);
				break;
			case 4:
				scale=new Vector3(106,126,0);
				break;
			}
			us.transform.localScale=scale;
		}
	}

	public void setPromptImg(bool isShow=false) {
		if(promptImg!=null) {
			NGUITools.SetActive(promptImg.gameObject,isShow);
		}
	}

}
