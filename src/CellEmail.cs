/*
 * Fills one battle-record mail row from oneAttackMail and wires its buttons. initEmailView stores
 * the click callback, then draws the left side (enemy, clan, loot, elapsed time, up to eleven army
 * icons) and the right side (result, stars, points, button texts). Row clicks reach the callback
 * only after a mail was drawn. Revenge goes through UIDataUtil.JudgeCanAttack and, if a shield is
 * up, an alert, before it stores the mail id and opens the fight view.
 */
using UnityEngine;
using Toolkit;
using Database;

/**
 * 战斗记录 邮件
 */ 

public class CellEmail : UIEventListener {

	public UILabel playerName;
	public UILabel playerPoint;
	public UILabel playerGetGold;
	public UILabel playerGetExlir;
	public UILabel attTimelab;
	public UILabel playerACName;
	public UILabel resultLab;
	public UILabel resultPoint;
	public UILabel btnReplay;
	public UILabel btnRevenge;

	public GameObject starObj;
	public GameObject ACObj;
	public GameObject AttackArmyWrap;
	public GameObject prefableAttackArmy;
	public GameObject revengeBtnObj;
	public UISlicedSprite resultBG;
	public UISprite allianceSpr;

	public StAttackMail oneAttackMail;
	private CallbackWithParam clickBack;
	private bool isCanClick;
	
	void OnClick(){
		if(isCanClick && clickBack != null) 
			clickBack(this);
	}
	
	public void initEmailView(CallbackWithParam cwp = null){
		clickBack = cwp;
		// Cleared so that a row without a mail ignores clicks; fightEmailView sets it again only
		// when oneAttackMail is set.
		isCanClick = false;
		//show by catagory
		fightEmailView();
	}
	
	/*
	 * 战斗记录
	 */
	private void fightEmailView(){
		if(oneAttackMail != null){
			isCanClick = true;
			fightEmailLeftView();
			fightEmailRightView();
		}
	}
	
	//左边信息
	private void fightEmailLeftView(){
		// Without a positive clanId the clan block is hidden, and its name and icon keep whatever
		// values they held before.
		bool isJoinclan = (oneAttackMail.clanId > 0);
		if(isJoinclan){
			playerACName.text = oneAttackMail.clanName;
			//头像
			string allianceImgStr = UIOwnerAC.getClanIconImgStr(oneAttackMail.clanIcon);
			UIDataUtil.setUIImgAutoScale(allianceSpr,allianceImgStr,32,23);
		}
		ACObj.SetActive(isJoinclan);
		playerName.text = oneAttackMail.enemyUserName;
		playerGetGold.text = oneAttackMail.robGold + "";
		playerGetExlir.text = oneAttackMail.robElixir + "";
		playerPoint.text = oneAttackMail.enemyPoint + "";

		string timeAgoStr = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE");
		long now = DateEx.newDateLong();
		// Elapsed time is now minus createTime, formatted by getTimeStrMS and put into the
		// localized age template.
		long del = now - oneAttackMail.createTime;
		string str = UIDataUtil.getTimeStrMS(del);
		timeAgoStr = UIDataUtil.getRepleaseStr(timeAgoStr, str);
		attTimelab.text = timeAgoStr;
		//左边 进攻者的 数据
		fightEmailLeftArmyView();
	}
	
	/**
	 * 攻击记录 上方 左侧 进攻方 兵种资源
	 */ 
	private void fightEmailLeftArmyView(){
		int c = AttackArmyWrap.transform.GetChildCount();
		int tlen = oneAttackMail.attackMailCharacters.Count;
		Vector3 tvec = Vector3.zero;
		// Icons are capped at eleven and placed 60 units apart, so the last one sits at x 600.
		if(tlen > 11){
			tlen = 11;
		}
		
		for(int i = 0; i < tlen; i++){
			StAttackMailCharacter sc = (StAttackMailCharacter)oneAttackMail.attackMailCharacters[i];
			
			Transform ctf = null;
			if(i < c){
				ctf = AttackArmyWrap.transform.GetChild(i);
			}
			
			string armyImgStr = UIDataUtil.getArmyImgStr(string.Empty);
			switch(sc.objType){
			case 1://兵种
				armyImgStr = UIDataUtil.getArmyImgStr(sc.character().Name);
				break;
			case 2://法术
				armyImgStr = UIDataUtil.getArmyImgStr(sc.spell().Name);
				break;
			// A guard is drawn with the clan icon for its gid and count 1; a hero is drawn with
			// its own icon, count 0 so no count label, and level 1 so no stars.
			case 3://守卫
				//图片

				armyImgStr = UIOwnerAC.getClanIconImgStr((int)sc.gid);
				sc.num = 1;
				break;
			case 4://英雄
				armyImgStr = sc.hero().Icon;
				sc.num = 0;
				sc.lvl = 1;
				break;
			}
			
			GameObject tgo = null;
			if(ctf == null){
				//没有这个cell
				tgo = NGUITools.AddChild(AttackArmyWrap,prefableAttackArmy);
			}else{
				//有
				tgo = ctf.gameObject;
				tgo.SetActive(true);
			}
			tgo.transform.localPosition = tvec;
			
			CellMailFightArmy tcell = tgo.GetComponent<CellMailFightArmy>();
			// Setting a component's name renames its GameObject, so children are named by index:
			// 000 for index 0, 0010 for index 10.
			tcell.name = "00" + i;
			tcell.initCellView(armyImgStr,sc.num,sc.lvl);
			tvec.x += 60;
		}
		
		// Children past the drawn count are hidden, not destroyed, so a later mail with more
		// characters can reuse them.
		if(c > tlen){
			for(int i = tlen; i < c; i++){
				Transform tf = AttackArmyWrap.transform.GetChild(i);
				if(tf != null){
					tf.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/*
	 * 右侧 战斗信息
	 */ 
	private void fightEmailRightView(){
		// A starNum of zero takes the first branch and hides the stars. Any other value shows the
		// star row, where the first starNum children get sprite _01 and the rest get _03; for
		// example, starNum 2 of three stars sets two to _01.
		bool isWin = (oneAttackMail.starNum == 0);
		string resultStr = string.Empty;
		if(isWin){
			resultBG.color = Utl.newColor(239,209,147);
			resultStr = data.DTexts.getStrByTid("TID_YOU_WIN");
			starObj.SetActive(false);
		}else{
			resultBG.color = Utl.newColor(238,164,140);
			resultStr = data.DTexts.getStrByTid("TID_YOU_LOST");
			starObj.SetActive(true);

			int c = starObj.transform.GetChildCount();
			for(int i = 0; i < c; i++){
				Transform tf = starObj.transform.GetChild(i);
				if(tf != null){
					UISprite tspr = tf.GetComponent<UISprite>();
					if(i < oneAttackMail.starNum){
						tspr.spriteName = "fubeng_xingxing_01";
					}else{
						tspr.spriteName = "fubeng_xingxing_03";
					}
				}
			}
		}

		resultLab.text = resultStr;
		// A lost battle shows its points as lost; the mail keeps its own value, however often it is drawn.
		resultPoint.text = (isWin ? oneAttackMail.robPoint : -oneAttackMail.robPoint) + "";
		btnReplay.text = data.DTexts.getStrByTid("TID_RESTART_REPLAY_BUTTON");
		btnRevenge.text = data.DTexts.getStrByTid("TID_REVENGE");
		revengeBtnObj.SetActive(oneAttackMail.isShowRevenge);
	}
	
	/*
	 * 回看战况
	 */
	void clickReplayBtn(){
		UIDataUtil.goToReplayAttackView(oneAttackMail.emid);
	}
	
	/*
	 * f复仇
	 */
	void clickRevengeBtn(){
		UIDataUtil.JudgeCanAttack(exceCanFight);
	}
	
	void exceCanFight(object o){
		long tshield = StorageStruct.my.shield;
		// While a shield is active, the alert is shown with exceFunToRevengePlayer as its
		// callback; without a shield the revenge starts at once.
		if(tshield > 0){
			UIPAlert.self.initView("TID_POPUP_SHIELD_REMOVAL_TITLE",
			                      "TID_POPUP_SHIELD_REMOVAL",
			                      exceFunToRevengePlayer, null);
		}else{
			exceFunToRevengePlayer(o);
		}
	}
	
	void exceFunToRevengePlayer(object o){
		GLVar.mailRevengeId = oneAttackMail.emid;
		UIDataUtil.goToFightView(true, string.Empty, oneAttackMail.emid,false);
	}
	
}
