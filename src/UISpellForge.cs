/*
 * Fills the spell forge's building panel with spell storage capacity and spell lists, building on
 * the shared UIBuiding view flow. preInitView picks the unlock or contents text and loads the
 * capacity template. specialInfoView then shows used versus total housing space and lays out the
 * owned spells padded with empty cells. specialUpgradeView shows the current capacity plus the
 * next level's gain and lists the spells the next level can make. capStr, cf and capBarAdd carry
 * state between these calls, so preInitView must run before either special view formats text.
 */
using UnityEngine;
using System.Collections;

public class UISpellForge : UIBuiding
{
	
	/// <summary>
	/// Assigned in the constructor, so it points at the most recently created instance.
	/// </summary>
	public static UISpellForge self;
	public GameObject prefableUnlock;
	public GameObject unlockGrid;
	
	public GameObject prefableOwn;
	public GameObject ownGrid;
	
	public UILabel capLab;
	public UILabel unLockLab;
	public UISlider capBar;
	
	/// <summary>
	/// Capacity text template loaded in preInitView; both special views substitute numbers into it,
	/// so they depend on preInitView running first.
	/// </summary>
	private string capStr=string.Empty;
	private float cf;
	/// <summary>
	/// Overlay segment returned by addUISliderNextView; preInitView hides it so an info view shown
	/// after an upgrade view starts without it.
	/// </summary>
	private GameObject capBarAdd;
	
	public UISpellForge()
	{
        self = this;
	}
	public override void preInitView(bool isUp)
    {
        base.preInitView(isUp);
		string unLockStr=string.Empty;
		if(isUp)
		{
			unLockStr=data.DTexts.getStrByTid("TID_UNLOCK_SPELL_FORGE_SPELL");
		}else{
			unLockStr=data.DTexts.getStrByTid("TID_SPELLS_INSIDE");
			// Stays 0 when there is no current user, so the text then reports no used space.
			int sLen=0;
			if(UIDataUtil.currStUser!=null)
			{
				sLen=UIDataUtil.currStUser.getOwnSpellsSpaces();
			}
			
			int hp=uide.bEntity.HousingSpace;
			// getRepleaseStr is applied twice, first with the used spell space and then with the
			// forge's housing space, so the template's placeholders are filled in that order.
			unLockStr=UIDataUtil.getRepleaseStr(unLockStr,sLen);
			unLockStr=UIDataUtil.getRepleaseStr(unLockStr,hp);
		}
		unLockLab.text=unLockStr;
		unLockLab.gameObject.SetActive(true);
			
		capStr=data.DTexts.getStrByTid("TID_SPELL_STORAGE_CAPACITY");
		
		if(capBarAdd!=null)
		{
			capBarAdd.SetActive(false);
		}
    }
	public override void specialInfoView()
	{
		base.specialInfoView();
		if(UIDataUtil.currStUser!=null)
		{
			int ownLen=UIDataUtil.currStUser.getOwnSpellsSpaces();
			int hp=uide.bEntity.HousingSpace;
			// Multiplying by 1.0f forces float division, e.g. 3 used of 5 space gives 0.6 rather
			// than integer 0.
			cf=(ownLen*1.0f)/hp;
			
			capLab.text=UIDataUtil.getRepleaseStr(capStr,ownLen+"/"+hp);
			capBar.sliderValue=cf;
			
			initOwnSpellView();
		}
	}
	private void initOwnSpellView()
	{
		// Slot total handed to getNoneLstBy together with the owned count; the placeholder cells
		// it returns are appended after the owned ones.
		int len=6;
		
		ArrayList sent=new ArrayList();;
		// A null spells list falls back to the new empty list, so Count and the grid reset still
		// work.
		if ((object)UIDataUtil.currStUser.spells!=null){
			sent = UIDataUtil.currStUser.spells;
		}
		
		int currLen=sent.Count;
		
		UIGrid ownGr=ownGrid.GetComponent<UIGrid>();
		resetList(ownGr,prefableOwn,sent,typeof(CellOwnArmy),ownSpellView);
		
		ArrayList none=UIDataUtil.getNoneLstBy(len,currLen);
		// Appending starts at index currLen, so the empty cells follow the owned spells in the
		// same grid.
		appendList(ownGr,prefableOwn,none,typeof(CellOwnArmy),currLen,notOwnSpellView);
		
	}
	
	
	private void ownSpellView(GameObject obj,object o)
	{
		CellOwnArmy own=obj.GetComponent<CellOwnArmy>();
		own.uade.StSp=(StSpell)o;
		// Mode 0 draws an owned spell from the StSpell set above; notOwnSpellView uses mode 1 for
		// an empty slot.
		own.initView(0,null);
	}
	private void notOwnSpellView(GameObject obj,object o)
	{
		CellOwnArmy own=obj.GetComponent<CellOwnArmy>();
		own.initView(1,null);
	}
	
	public override void specialUpgradeView ()
	{
		base.specialUpgradeView ();
		
		Database.Building  maxbe=data.DBuildings.maxLvl(uide.bEntity.GID);
		int hp=uide.bEntity.HousingSpace;
		// Bar fill is current capacity over max-level capacity, e.g. 4 of 10 gives 0.4.
		cf=(hp*1.0f)/maxbe.HousingSpace;
		float nextHp=0;
		string capStr2=string.Empty;
		// Below max level the label reads current plus gain and the unlock grid is refreshed; at
		// max level nextHp stays 0, so the added bar segment gets zero length.
		if(maxbe.ID!=uide.bEntity.ID)
		{
			nextHp=uide.nextLvlBent.HousingSpace-hp;
			capStr2=UIDataUtil.getRepleaseStr(capStr,hp+"+"+nextHp);
			initUnlockView();
		}else{
			capStr2=UIDataUtil.getRepleaseStr(capStr,hp);
		}
		capLab.text=capStr2;
		capBar.sliderValue=cf;
		addNextCapView(cf,nextHp/maxbe.HousingSpace);
	}
	
	private void addNextCapView(float bl1,float bl2)
	{
		capBarAdd=addUISliderNextView(capBarAdd,capBar,"capBarAddSpr",bl1,bl2);
	}
	
	private void initUnlockView()
	{
		ArrayList sent=StorageStruct.my.getSpellForgeNextLvlCan();
		UIGrid gr=unlockGrid.GetComponent<UIGrid>();
		resetList(gr,prefableUnlock,sent,typeof(CellUnLock),unlockView);
	}
	private void unlockView(GameObject obj,object o)
	{
		CellUnLock cul=obj.GetComponent<CellUnLock>();
		Database.Spell sp=(Database.Spell)o;
		string armyImg=UIDataUtil.getArmyImgStr(sp.Name);
		cul.initView(true,0,armyImg,string.Empty,string.Empty,false);
	}
}
