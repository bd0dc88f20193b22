/*
 * Drives the town hall's building panel: resource capacity bars in the info view, and in the
 * upgrade view the storage caps plus a horizontal scroll list of buildings the next town hall
 * level adds. preInitView loads the unlock and capacity text templates and toggles the unlock
 * label, which the special views then fill. showUnlockView compares the current and next
 * TownhallLevel rows field by field and packs each increase into a nested UpTownUnLock record. It
 * hands the list to the shared UIRootCameraScroll, which calls unlockGameObj per cell, and closing
 * the view hides that scroll view again.
 */
using UnityEngine;
using System.Collections;

public class UITownHall : UIBuiding
{
	
	/// <summary>
	/// Assigned in the constructor, so it points at the most recently created instance.
	/// </summary>
	public static UITownHall self;
	
	public UILabel unlockMS;
	public UILabel exlirLab;
	public UILabel goldLab;
	
	public UISlider exlirBar;
	public UISlider goldBar;
	
	
	public GameObject prefableUnlock;
	public GameObject ltObj,botObj;
	
	/// <summary>
	/// Unlock heading text, loaded in preInitView and written to unlockMS only by
	/// specialUpgradeView.
	/// </summary>
	private string unLockStr=string.Empty;
	/// <summary>
	/// Capacity template shared by both resource labels; specialInfoView and specialUpgradeView
	/// both depend on preInitView having loaded it.
	/// </summary>
	private string capacityStr=string.Empty;
	public UITownHall() {
	    self = this;
	}
	public override void preInitView(bool isUp)
    {
        base.preInitView(isUp);

		unLockStr=data.DTexts.getStrByTid("TID_UNLOCK_BUILDINGS");
		
		capacityStr=data.DTexts.getStrByTid("TID_RESOURCE_STORAGE_CAPACITY");
			
		// The unlock label only applies to the upgrade view, so it is shown when isUp is true and
		// hidden otherwise.
		unlockMS.gameObject.SetActive(isUp);
    }
	
	public override void operateWhenCloseView ()
	{
		base.operateWhenCloseView ();
		// Hides the current view of the shared UIRootCameraScroll, where showUnlockView placed the
		// unlock list, when this panel closes.
		UIRootCameraScroll.self.hideCurView();
	}
	
	
	public override void specialInfoView()
	{
		base.specialInfoView();
		// Clamps the user's elixir to this building's cap so label and bar never exceed it, e.g.
		// 12000 elixir with a cap of 10000 shows 10000/10000 and a full bar.
		int exLir=UIDataUtil.currStUser.elixir>uide.bEntity.MaxStoredElixir?
			uide.bEntity.MaxStoredElixir:UIDataUtil.currStUser.elixir;
		// Same clamp for gold; amounts under the cap pass through unchanged.
		int cgold=UIDataUtil.currStUser.gold>uide.bEntity.MaxStoredGold?
			uide.bEntity.MaxStoredGold:UIDataUtil.currStUser.gold;
		exlirLab.text=UIDataUtil.getRepleaseStr(capacityStr,exLir+"/"+uide.bEntity.MaxStoredElixir);
		goldLab.text=UIDataUtil.getRepleaseStr(capacityStr,cgold+"/"+uide.bEntity.MaxStoredGold);
		
		// Multiplying by 1.0f forces float division; with integers any partial fill such as
		// 2500/10000 would give 0 instead of 0.25.
		exlirBar.sliderValue=exLir/(uide.bEntity.MaxStoredElixir*1.0f);
		goldBar.sliderValue=cgold/(uide.bEntity.MaxStoredGold*1.0f);
	}
	
	public override void specialUpgradeView ()
	{
		base.specialUpgradeView ();
		
		// Max-level row for this building type; its ID is compared with the current row to decide
		// whether an upgrade exists.
		Database.Building  maxbe=data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		string exLir=string.Empty;
		string godld=string.Empty;
		// Both bars are set to full in the upgrade view, and the labels show only the caps, not
		// the user's stored amounts.
		float exLi=1;
		float godld2=1;
		exLir=UIDataUtil.getRepleaseStr(capacityStr,uide.bEntity.MaxStoredElixir);
		godld=UIDataUtil.getRepleaseStr(capacityStr,uide.bEntity.MaxStoredGold);
		// The unlock list is built only below max level; at max level the scroll view is left as
		// it was.
		if(maxbe.ID!=uide.bEntity.ID)
		{
			showUnlockView();
		}	
		exlirLab.text=exLir;
		goldLab.text=godld;
		
 		unlockMS.text=unLockStr;
		exlirBar.sliderValue=exLi;
		goldBar.sliderValue=godld2;
	}
	
	private void showUnlockView()
	{
		// The town hall level is used directly as the TownhallLevel id, so the next level's row is
		// id lvl+1.
		int lvl=StorageStruct.my.getTownHallLvl();
		
		Database.TownhallLevel curTh=data.DTownhallLevels.getById(lvl);
		Database.TownhallLevel nextTh=data.DTownhallLevels.getById(lvl+1);
		// Without a next-level row nothing is collected and the scroll view is not initialized.
		if(nextTh!=null)
		{
			// Entries are added in the order of the checks below, so the cells appear in that
			// order and moving a block moves its cell.
			ArrayList sent=new ArrayList();
			// Only increases become cells; num is the number of extra buildings allowed, e.g. 1
			// troop housing now and 2 next gives num 1.
			if(nextTh.TroopHousing-curTh.TroopHousing>0)
			{
				UpTownUnLock ult=new UpTownUnLock();
				ult.num=nextTh.TroopHousing-curTh.TroopHousing;
				// isNew is true when the current level allows none of this building, meaning the
				// upgrade is its first unlock.
				ult.isNew=curTh.TroopHousing==0;
				// The level-1 row of the building supplies the icon name and animation data for
				// the cell.
				Database.Building  bebh=data.DBuildings.getByNameLvl("Troop_Housing",1);
				// When SCfg.isReduceResource is set, the image comes from ExportName_ios,
				// otherwise from ExportName.
				if(SCfg.isReduceResource)
				{
					ult.wpImg=bebh.ExportName_ios;
				}else{
					ult.wpImg=bebh.ExportName;
				}
			

				ult.swfStr=bebh.SWF;
				// The key is the same name that was used for the building lookup.
				ult.swfKey="Troop_Housing";
				// isSwf is true whenever the building row has a non-empty SWF value; with an empty
				// one the cell gets false.
				ult.isSwf=!string.Empty.Equals(bebh.SWF);
				sent.Add(ult);
			}
			// Same steps for elixir storage, e.g. 1 allowed now and 2 next gives num 1 with isNew
			// false.
			if (nextTh.ElixirStorage-curTh.ElixirStorage>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.ElixirStorage-curTh.ElixirStorage;
                ult.isNew = curTh.ElixirStorage==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Elixir_Storage", 1);
				if (SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Elixir_Storage";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Gold storage, e.g. 0 allowed now and 1 next gives num 1 with isNew true.
			if (nextTh.GoldStorage-curTh.GoldStorage>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.GoldStorage-curTh.GoldStorage;
                ult.isNew = curTh.GoldStorage==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Gold_Storage", 1);
				if(SCfg.isReduceResource){
	               ult.wpImg = bebh.ExportName_ios;
				}else{
	               ult.wpImg = bebh.ExportName;
				}
               ult.swfStr = bebh.SWF;
               ult.swfKey = "Gold_Storage";
               ult.isSwf = !string.Empty.Equals(bebh.SWF);
				sent.Add(ult);
            }
			// Elixir pumps; an unchanged or lower count adds no cell.
			if (nextTh.ElixirPump-curTh.ElixirPump>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.ElixirPump-curTh.ElixirPump;
                ult.isNew = curTh.ElixirPump==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Elixir_Pump", 1);
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Elixir_Pump";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Gold mines follow the same difference check and image choice.
			if (nextTh.GoldMine-curTh.GoldMine>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.GoldMine-curTh.GoldMine;
                ult.isNew = curTh.GoldMine==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Gold_Mine", 1);
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Gold_Mine";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Barracks, e.g. 2 now and 3 next gives num 1.
			if (nextTh.Barrack-curTh.Barrack>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Barrack-curTh.Barrack;
                ult.isNew = curTh.Barrack==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Barrack", 1);
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Barrack";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Cannons; the count comes from the next row minus the current row.
			if (nextTh.Cannon-curTh.Cannon>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Cannon-curTh.Cannon;
                ult.isNew = curTh.Cannon==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Cannon", 1);
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Cannon";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Walls often grow by large steps, e.g. 25 now and 50 next gives num 25.
			if (nextTh.Wall-curTh.Wall>0) {							
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Wall-curTh.Wall;
                ult.isNew = curTh.Wall==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Wall", 1);
                
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Wall";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Archer towers follow the same pattern.
			if (nextTh.ArcherTower-curTh.ArcherTower>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.ArcherTower-curTh.ArcherTower;
                ult.isNew = curTh.ArcherTower==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Archer_Tower", 1);
				if(SCfg.isReduceResource){
	                 ult.wpImg = bebh.ExportName_ios;
				}else{
	                 ult.wpImg = bebh.ExportName;
				}
               

                ult.swfStr = bebh.SWF;
                ult.swfKey = "Archer_Tower";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Wizard towers; isNew is set when the current level allows zero.
			if (nextTh.WizardTower-curTh.WizardTower>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.WizardTower-curTh.WizardTower;
                ult.isNew = curTh.WizardTower==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Wizard_Tower", 1);
				if(SCfg.isReduceResource){
	                 ult.wpImg = bebh.ExportName_ios;
				}else{
	                 ult.wpImg = bebh.ExportName;
				}
               
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Wizard_Tower";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Air defense, using the Air_Defense level-1 row for its art.
			if (nextTh.AirDefense-curTh.AirDefense>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.AirDefense-curTh.AirDefense;
                ult.isNew = curTh.AirDefense==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Air_Defense", 1);
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Air_Defense";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Mortars follow the same difference check.
			if (nextTh.Mortar-curTh.Mortar>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Mortar-curTh.Mortar;
                ult.isNew = curTh.Mortar==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Mortar", 1);
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Mortar";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Alliance castle, looked up by the name Alliance_Castle.
			if (nextTh.AllianceCastle-curTh.AllianceCastle>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.AllianceCastle-curTh.AllianceCastle;
                ult.isNew = curTh.AllianceCastle==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Alliance_Castle", 1);
				if(SCfg.isReduceResource){
		               ult.wpImg = bebh.ExportName_ios;
				}else{
		               ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Alliance_Castle";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			if (nextTh.Ejector-curTh.Ejector>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Ejector-curTh.Ejector;
                ult.isNew = curTh.Ejector==0;
               
            }
			if (nextTh.Superbomb-curTh.Superbomb>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Superbomb-curTh.Superbomb;
                ult.isNew = curTh.Superbomb==0;
                
            }
			if (nextTh.Mine-curTh.Mine>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Mine-curTh.Mine;
                ult.isNew = curTh.Mine==0;
                
            }
			// Worker buildings follow the same steps.
			if (nextTh.WorkerBuilding-curTh.WorkerBuilding>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.WorkerBuilding-curTh.WorkerBuilding;
                ult.isNew = curTh.WorkerBuilding==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Worker_Building", 1);
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Worker_Building";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Laboratory; isNew is true at the level where it first appears.
			if (nextTh.Laboratory-curTh.Laboratory>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Laboratory-curTh.Laboratory;
                ult.isNew = curTh.Laboratory==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Laboratory", 1);
				if(SCfg.isReduceResource){
		               ult.wpImg = bebh.ExportName_ios;
				}else{
		               ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Laboratory";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			if (nextTh.Communicationsmast-curTh.Communicationsmast>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Communicationsmast-curTh.Communicationsmast;
                ult.isNew = curTh.Communicationsmast==0;
               
            }
			// Tesla towers, using the same image choice and SWF flag.
			if (nextTh.TeslaTower-curTh.TeslaTower>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.TeslaTower-curTh.TeslaTower;
                ult.isNew = curTh.TeslaTower==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Tesla_Tower", 1);
				if(SCfg.isReduceResource){
	               ult.wpImg = bebh.ExportName_ios;
				}else{
	               ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Tesla_Tower";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Spell forge; its cell shows how many more forges the next level allows.
			if (nextTh.SpellForge-curTh.SpellForge>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.SpellForge-curTh.SpellForge;
                ult.isNew = curTh.SpellForge==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Spell_Forge", 1);
				if(SCfg.isReduceResource){
	                ult.wpImg = bebh.ExportName_ios;
				}else{
	                ult.wpImg = bebh.ExportName;
				}
               
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Spell_Forge";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			// Bow, looked up by the name Bow at level 1.
			if (nextTh.Bow-curTh.Bow>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Bow-curTh.Bow;
                ult.isNew = curTh.Bow==0;
                Database.Building bebh = data.DBuildings.getByNameLvl("Bow", 1);
				if(SCfg.isReduceResource){
	               ult.wpImg = bebh.ExportName_ios;
				}else{
	               ult.wpImg = bebh.ExportName;
				}
                ult.swfStr = bebh.SWF;
                ult.swfKey = "Bow";
                ult.isSwf = !string.Empty.Equals(bebh.SWF);
                sent.Add(ult);
            }
			if (nextTh.Halloweenbomb-curTh.Halloweenbomb>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Halloweenbomb-curTh.Halloweenbomb;
                ult.isNew = curTh.Halloweenbomb==0;
               
            }
			if (nextTh.Slowbomb-curTh.Slowbomb>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.Slowbomb-curTh.Slowbomb;
                ult.isNew = curTh.Slowbomb==0;
                
            }
			if (nextTh.DarkElixirPump-curTh.DarkElixirPump>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.DarkElixirPump-curTh.DarkElixirPump;
                ult.isNew = curTh.DarkElixirPump==0;
               
            }
			if (nextTh.DarkElixirStorage-curTh.DarkElixirStorage>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.DarkElixirStorage-curTh.DarkElixirStorage;
                ult.isNew = curTh.DarkElixirStorage==0;
                
            }
			if (nextTh.AirTrap-curTh.AirTrap>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.AirTrap-curTh.AirTrap;
                ult.isNew = curTh.AirTrap==0;
               
            }
			if (nextTh.MegaAirTrap-curTh.MegaAirTrap>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.MegaAirTrap-curTh.MegaAirTrap;
                ult.isNew = curTh.MegaAirTrap==0;
                
            }
			if (nextTh.HeroAltarBarbarianKing-curTh.HeroAltarBarbarianKing>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.HeroAltarBarbarianKing-curTh.HeroAltarBarbarianKing;
                ult.isNew = curTh.HeroAltarBarbarianKing==0;
                
            }
			if (nextTh.HeroAltarArcherQueen-curTh.HeroAltarArcherQueen>0) {
                UpTownUnLock ult = new UpTownUnLock();
                ult.num = nextTh.HeroAltarArcherQueen-curTh.HeroAltarArcherQueen;
                ult.isNew = curTh.HeroAltarArcherQueen==0;
              
            }
			
			
			
			// The layout vector is passed to initCScrollXView unchanged, along with the collected
			// entries, cell prefab, anchor objects, UI camera and per-cell callback.
			Vector4 v4=new Vector4(750,150,0,5);
			UIRootCameraScroll.self.initCScrollXView(v4,sent,prefableUnlock,typeof(CellUnLock),
				ltObj,botObj,SCfg.self.uiCamera,unlockGameObj,string.Empty);
		}
	}
	/// <summary>
	/// Per-cell callback from the scroll view; o is one entry of the list built in showUnlockView,
	/// so it must be an UpTownUnLock.
	/// </summary>
	private void unlockGameObj(GameObject obj,object o)
	{
		CellUnLock cul=obj.GetComponent<CellUnLock>();
		UpTownUnLock utu=(UpTownUnLock)o;
		// Passes every field of the record to CellUnLock.initView in its parameter order.
		cul.initView(utu.isNew,utu.num,utu.wpImg,utu.swfStr,utu.swfKey,utu.isSwf);
	}
	
	
	/// <summary>
	/// Plain record that carries one unlock cell's data from showUnlockView to unlockGameObj.
	/// </summary>
	private class UpTownUnLock{
		public bool isNew;
		public int num;
		/// <summary>
		/// Default image name; the entries added to the list in showUnlockView all overwrite it.
		/// </summary>
		public string wpImg="icon_jian";
		
		
		public string swfStr=string.Empty;
        public string swfKey=string.Empty;
		/// <summary>
		/// Stays false unless the building row has a non-empty SWF value.
		/// </summary>
		public bool isSwf=false;
	}
}
