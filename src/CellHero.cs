/*
 * Draws one hero row in one of two modes chosen by heroType. Mode 1 shows the hero's level, its
 * defense or rest state and a switch-state button, flags the row when UIDataUtil.isHeroCanFight
 * fails, and passes row taps to the click callback. Any other mode shows the diamond cost and the
 * required town level, and turns the cost red when diamonds fall short. uade must hold a hero
 * before refreshCellView, or the row is hidden.
 */
using UnityEngine;

/**
 * 英雄 cell
 */ 

public class CellHero : UIEventListener {
	public UILabel nameLab;//name
	public UILabel needLvlLab;//need lvl
	public UILabel botBtnLab;// grow /buy
	public UILabel statLab;// defense / no defense  绿色 白色

	public UISprite wpSpr;//icon
	public UISprite resSpr;
	public UISprite bgSpr;
	public UISprite infoSpr;

	public UISprite blood_not_spr;
	private int _HeroType;
	private CallbackWithParam exceFunClickCell;
	private CallbackWithParam exceFunClickCellBtn;
	public UIArmsDataEntity uade = new UIArmsDataEntity();

	void OnClick(){
		// Taps on the row itself are passed on only in mode 1; the bottom button goes through
		// clickHeroBtn in every mode.
		if(exceFunClickCell != null && HeroType == 1)
			exceFunClickCell(this);
	}

	public int HeroType{
		get{
			return _HeroType;
		}set{
			_HeroType = value;
		}
	}

	public void initCellHeroView(int heroType,CallbackWithParam clickCell,CallbackWithParam clickCellBtn){
		exceFunClickCell = clickCell;
		exceFunClickCellBtn = clickCellBtn;
		refreshCellView(heroType);
	}

	void clickHeroBtn(){
		if(exceFunClickCellBtn != null)
			exceFunClickCellBtn(this);
	}
	
	public void refreshCellView(int ht = 0){
		HeroType = ht;
		if(uade.hero == null){
			gameObject.SetActive(false);
		}else{
			string hero_n = string.Empty;
			string str_need_lvl = string.Empty;
			string resource_k_str = string.Empty; //keyong // 属性值
			string resource_v_str = string.Empty; 
			bool isEnough = true;
			bool isOK = false;
			
			hero_n = data.DTexts.getStrByTid(uade.hero.TID);
			switch(HeroType){
			// Mode 0 and every value other than 1 land here.
			default://新英雄
				resSpr.gameObject.SetActive(true);
				infoSpr.gameObject.SetActive(false);
				str_need_lvl = uade.getStrForUpHeroNeedTownLvl();

				string k = "Diamonds";
				string resImgStr = UIDataUtil.getResUIImgString(k);
				UIDataUtil.setUIImgAutoScale(resSpr,resImgStr,32,39);

				resource_v_str = uade.hero.HeroCost + "";
				
				isEnough = UIDataUtil.isEnoughResourse(k,uade.hero.HeroCost);
				
				// The cost label is right-aligned at x 43 while the resource icon is shown; mode 1
				// centres it at x 0 and hides the icon.
				botBtnLab.pivot = UIWidget.Pivot.Right;
				botBtnLab.transform.localPosition = new Vector3(43,0,-5);
				
				isOK = true;
				break;
			case 1:
				hero_n = UIDataUtil.getRepleaseStr("TID_ITEM_LEVEL",hero_n,uade.hero.LV + "");
				
				bool tstate = uade.stHero.isDefense;
				resource_k_str = tstate?("TID_zhufang" ):("TID_xiuxi");
				resource_k_str = data.DTexts.getStrByTid(resource_k_str);
				resource_v_str = data.DTexts.getStrByTid("TID_qiehuanzhuangtai");
				
				resSpr.gameObject.SetActive(false);
				infoSpr.gameObject.SetActive(true);
				
				botBtnLab.pivot = UIWidget.Pivot.Center;
				botBtnLab.transform.localPosition = new Vector3(0,0,-5);
				
				isOK = UIDataUtil.isHeroCanFight(uade.stHero);
				break;
			}
			nameLab.text = hero_n;
			needLvlLab.text = str_need_lvl;
			statLab.text = resource_k_str;
			
			UIDataUtil.setUIImgAutoScale(wpSpr,uade.hero.Icon,0,0);
			
			botBtnLab.text = resource_v_str;
			if(isEnough){
				botBtnLab.color = Color.white;
			}else{
				botBtnLab.color = Color.red;
			}
			blood_not_spr.gameObject.SetActive(!isOK);
			// The name colour changes only on labels drawn with an outline: red marks a mode-1
			// hero that can't fight, and mode 0 always counts as fine.
			if(nameLab.effectStyle == UILabel.Effect.Outline){
				if(isOK){
					nameLab.effectColor = Color.black;
				}else{
					nameLab.effectColor = Color.red;
				}
			}
			
		}
	}
	//find the button game object
	public GameObject getBuyBtnGameObj(){
		return botBtnLab.transform.parent.gameObject;
	}
}
