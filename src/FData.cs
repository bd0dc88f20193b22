/*
 * Collects the events of one attack and reports them to the server under
 * StorageStruct.my.lastAttackReportId. Most events are batched: an add method appends to a list
 * and, if no send is pending, sets a pending flag and schedules the matching send through TimerEx
 * with a 10*1000 delay. That send clears the flag, posts the whole list and empties it. init must
 * run before each attack, because stopAttacking, which every send checks, is decided there.
 * endAttacking flushes pending batches, awards hero and skill experience, computes the final
 * points and then sets stopAttacking.
 */
using UnityEngine;
using System;
using System.Collections;
using Toolkit;
using System.Threading;
using data;
using CocService;

public  class FData{
	
	/// <summary>
	/// Batch payloads. Code reads them through the matching property below, which creates a fresh
	/// object with an empty ArrayList whenever the field is null.
	/// </summary>
	public  static RobResource		 _robResource;
	public  static DestroyBuildings _destroyBuildings;
    public  static DestroyTraps     _destroyTraps;
	public  static NAttackPoints    _nAttackPoints;
	public  static Deads            _deads;

	/// <summary>
	/// Handles of the scheduled sends. endAttacking treats a non-null handle as a batch that may
	/// still need flushing, so it disposes the handle and runs the send directly.
	/// </summary>
	public static Timer sendHarvestTimeer = null;
	public static Timer sendDestroyBuildingTimeer = null;
	public static Timer sendDestroyTrapTimeer = null;
	public static Timer sendDropCharacterTimeer = null;
	public static Timer sendDeadTimeer = null;
	public static Timer setFromHeroLifeTimeer = null;
	public static Timer setToHeroLifeTimeer = null;
	public static Timer setFromHeroSkillTimeer = null;
	public static Timer setToHeroSkillTimeer = null;
	
	/// <summary>
	/// Gate checked by every send path. It is true outside fight mode, when newbie is 100 or more,
	/// and after endAttacking has finished.
	/// </summary>
	public static bool stopAttacking = false;
	
	public  static int _point=0;
	public  static int _exp=0;
	public  static int _star=0;
	
	/// <summary>
	/// These record whether the progress report for the [0.4, 0.9) band and for 0.9 and above has
	/// already been sent; see attackSchedule.
	/// </summary>
	public static bool bool40 = false;
	public static bool bool90 = false;
	
	public static FData self=null;
	public FData(){
		self = this;
	}
	
	/// <summary>
	/// Resets the per-attack state and must run before an attack. Disposing the timers cancels
	/// sends still scheduled from an earlier attack. The lists are cleared through the properties,
	/// which also creates any list that is missing.
	/// </summary>
	public static void init(){
		try{
			_point=0;
			_exp=0;
			_star=0;
			bool40 = false;
			bool90 = false;
			if(sendHarvestTimeer!=null){
				sendHarvestTimeer.Dispose();
			}
			if(sendDeadTimeer!=null){
				sendDeadTimeer.Dispose();
			}
			if(sendDestroyBuildingTimeer!=null){
				sendDestroyBuildingTimeer.Dispose();
			}
			if(sendDestroyTrapTimeer!=null){
				sendDestroyTrapTimeer.Dispose();
			}
			if(sendDropCharacterTimeer!=null){
				sendDropCharacterTimeer.Dispose();
			}
			if(setFromHeroLifeTimeer!=null){
				setFromHeroLifeTimeer.Dispose();
			}
			if(setToHeroLifeTimeer!=null){
				setToHeroLifeTimeer.Dispose();
			}
			if(setFromHeroSkillTimeer!=null){
				setFromHeroSkillTimeer.Dispose();
			}
			if(setToHeroSkillTimeer!=null){
				setToHeroSkillTimeer.Dispose();
			}
			
			if(robResource!=null){
				robResource.items.Clear();
			}
			if(destroyBuildings!=null){
				destroyBuildings.ids.Clear();
			}
			if(destroyTraps!=null){
				destroyTraps.ids.Clear();
			}
			if(nAttackPoints!=null){
				nAttackPoints.attackPoints.Clear();
			}
			if(deads!=null){
				deads.deads.Clear();
			}
			// Reporting is enabled only in fight mode. The newbie check that follows overrides it,
			// so a newbie value of 100 or above never reports.
			if(GLVar.currMode==GLVar.Mode.fight){
				stopAttacking = false;
			}else{
				stopAttacking = true;
			}
			if(StorageStruct.my.newbie>=100){
				stopAttacking=true;
			}
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	
	
	/// <summary>
	/// This lazy property and the four like it guarantee that callers can use .ids, .attackPoints,
	/// .deads or .items without a null check.
	/// </summary>
	public static DestroyBuildings destroyBuildings{
		set{
			_destroyBuildings = value;
		}
		get{
			if(_destroyBuildings==null){
				_destroyBuildings = new DestroyBuildings();
				_destroyBuildings.ids = new ArrayList();
			}
			return _destroyBuildings;
		}
	}
	public static DestroyTraps destroyTraps{
		set{
			_destroyTraps = value;
		}
		get{
			if(_destroyTraps==null){
				_destroyTraps = new DestroyTraps();
				_destroyTraps.ids = new ArrayList();
			}
			return _destroyTraps;
		}
	}
	public static NAttackPoints nAttackPoints{
		set{
			_nAttackPoints = value;
		}
		get{
			if(_nAttackPoints==null){
				_nAttackPoints = new NAttackPoints();
				_nAttackPoints.attackPoints = new ArrayList();
			}
			return _nAttackPoints;
		}
	}
	public static Deads deads{
		set{
			_deads = value;
		}
		get{
			if(_deads==null){
				_deads = new Deads();
				_deads.deads = new ArrayList();
			}
			return _deads;
		}
	}
	public static RobResource robResource{
		set{
			_robResource = value;
		}
		get{
			if(_robResource==null){
				_robResource = new RobResource();
				_robResource.items = new ArrayList();
			}
			return _robResource;
		}
	}
	
	
	/// <summary>
	/// Adds looted resources to the harvest batch, merging entries that share a building id and
	/// resource type. Only gold mines and elixir pumps keep their own id; loot from any other
	/// building is filed under id 0. For example, 50 gold from each of two other buildings becomes
	/// a single item of 100 under id 0.
	/// </summary>
	public static void addRobResourceitem(SBuilding sBuilding,int num,string type){
		try{
			ArrayList items = robResource.items;
			int bid = 0;
			if(sBuilding is SGold_Mine || sBuilding is SElixir_Pump){
				bid = sBuilding.stBuilding.id;
			}
			foreach(RobResourceItem item in items){
				// A merge returns here without touching the timer.
				if(item.userBuildingId == bid && type == item.resourceType){
					item.num += num;
					return;
				}
			}
			RobResourceItem ritem = new RobResourceItem();
			ritem.num = num;
			ritem.userBuildingId = bid;
			ritem.resourceType = type;
			items.Add(ritem);
			
			if(isSendHarvest)
				return;
			isSendHarvest = true;
			sendHarvestTimeer = TimerEx.schedule(new TimerCallback(sendHarvest),null,10*1000);
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	private static bool isSendHarvest = false;
	/// <summary>
	/// This is the timer callback, and endAttacking also calls it directly. The pending flag is
	/// cleared before the stopAttacking check, so a later add can schedule again. While stopped,
	/// the batch stays in the list until init clears it.
	/// </summary>
	public static void sendHarvest(object obj){
		try{
			isSendHarvest = false;
			if(stopAttacking){
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().harvest(reportId,robResource);
			robResource.items.Clear();
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	/// <summary>
	/// Records each destroyed building id once. A repeat id returns before any scheduling is done.
	/// </summary>
	public static void addDestroyBuilding(SBuilding sBuilding){
		try{
			ArrayList ids = destroyBuildings.ids;
			int kid= sBuilding.stBuilding.id;
			foreach(int id in ids){
				if(id==kid){
					return;
				}
			}
			ids.Add(kid);
			if (isSendDestroyBuilding) {
				return;
			}
			isSendDestroyBuilding = true;
			sendDestroyBuildingTimeer = TimerEx.schedule(new TimerCallback(sendDestroyBuilding), null, 10 * 1000);
			}catch(Exception e){
			Debug.LogError(e);
		}
	}
	private static bool isSendDestroyBuilding = false;
	public static void sendDestroyBuilding(object obj){
		try{
			isSendDestroyBuilding = false;
			if(stopAttacking){
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().destroyBuilding(reportId,destroyBuildings);
			destroyBuildings.ids.Clear();
		}catch(Exception e){
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// Works like addDestroyBuilding, but for trap ids.
	/// </summary>
	public static void addDestroyTrap(STrap sTrap){
		try{
			ArrayList ids = destroyTraps.ids;
			int kid= sTrap.stTrap.id;
			foreach(int id in ids){
				if(id==kid){
					return;
				}
			}
			ids.Add(kid);
			if (isSendDestroyTrap) {
				return;
			}
			isSendDestroyTrap = true;
			sendDestroyTrapTimeer = TimerEx.schedule(new TimerCallback(sendDestroyTrap),null,10*1000);
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	private static bool isSendDestroyTrap = false;
	public static void sendDestroyTrap(object obj){
		try{
			isSendDestroyTrap = false;
			if(stopAttacking){
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().destroyTrap(reportId,destroyTraps);
			destroyTraps.ids.Clear();
		}catch(Exception e){
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// A hero drop skips the batch and goes out at once through sendOffensiveHeroCoordinate, which
	/// does its own checks. Other troops are dropped while reporting is stopped or during the
	/// guide; otherwise they are queued with their delay and position.
	/// </summary>
	public static void addDropCharacter(StAttackArmy attackArmy){
		try{
			if(attackArmy==null){
				return;
			}
			if(attackArmy.dataType == UIDataUtil.DataType.Hero){
				sendOffensiveHeroCoordinate(attackArmy);
				return;
			}
			if(stopAttacking || UIDataUtil.isInNewGuid() ){
				return;
			}
			NAttackPoint na = new NAttackPoint();
			na.lazyTimeMs = attackArmy.lazyTimeMs;
			na.x = attackArmy.x;
			na.y = attackArmy.y;
			na.objId = attackArmy.gid;
			nAttackPoints.attackPoints.Add (na);
			if (isSendDropCharacter) {
				return;
			}
			isSendDropCharacter = true;
			sendDropCharacterTimeer = TimerEx.schedule(new TimerCallback (sendDropCharacter), null, 10*1000);
		} catch (Exception e) {
			Debug.LogError(e);
		}
	}
	private static bool isSendDropCharacter = false;
	/// <summary>
	/// Besides stopAttacking, this also holds back when newbie is 11 or above 100. The points then
	/// stay in the list.
	/// </summary>
	public static void sendDropCharacter(object obj){
		try{
			isSendDropCharacter = false;
			if(stopAttacking || StorageStruct.my.newbie==11 || StorageStruct.my.newbie > 100){
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().dropCharacter(reportId,nAttackPoints);
			nAttackPoints.attackPoints.Clear();
		}catch(Exception e){
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// Deaths are not deduplicated, so each call adds one entry.
	/// </summary>
	public static void addDead(int x,int y){
		try{
			Dead d = new Dead();
			d.x = x;
			d.y = y;
			deads.deads.Add(d);
			
			if(isSendDead) return;
			isSendDead = true;
			sendDeadTimeer = TimerEx.schedule(new TimerCallback(sendDead),null, 10*1000);
			
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	private static bool isSendDead = false;
	public static void sendDead(object obj){
		try{
			isSendDead = false;
			if(stopAttacking){
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().dead(reportId,deads);
			deads.deads.Clear();
		}catch(Exception e){
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// Sent immediately, using the report id the caller passes rather than lastAttackReportId.
	/// </summary>
	public static void sendFireSpell(int reportId,int spellId,int lazyTimeMs,float x,float y){
		try{
			if(stopAttacking){
				return;
			}
			Net.Client().fireSpell(reportId,spellId,lazyTimeMs,x,y);
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	
	/// <summary>
	/// Sent immediately, with no batching.
	/// </summary>
	public static void sendClanCharacter(int lazyTimeMs,float x,float y){
		try{
			if(stopAttacking){
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().dropAlliance(reportId,lazyTimeMs,x,y);
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	public static void sendAllianceCharacter(){
		try{
			if(stopAttacking){
				return;
			}
			int reportId =StorageStruct.my.lastAttackReportId;
			Net.Client().destroyAllianceCharacter(reportId);
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	
	
	public static void beginAttacking(){
	}
	
	public static int point
	{
		set{
			_point=value;
		}
		get{
			return _point;
		}
	}
	/// <summary>
	/// The setter mirrors the value into attLoot.addExp only in fight mode.
	/// </summary>
	public static int exp
	{
		set{
			_exp=value;
			if(GLVar.currMode==GLVar.Mode.fight)
				StorageStruct.attLoot.addExp = _exp;
		}
		get{
			return _exp;
		}
	}
	/// <summary>
	/// The setter mirrors the value into attLoot.attStarNum only in fight mode. endAttacking reads
	/// this value to scale experience and points.
	/// </summary>
	public static int star
	{
		set{
			_star=value;
			if(GLVar.currMode==GLVar.Mode.fight)
				StorageStruct.attLoot.attStarNum = _star;
		}
		get{
			return _star;
		}
	}
	
	
	public static void attackGetPoint(int star,int point,int exp = 0){
		if(stopAttacking){
			return;
		}
		int reportId = StorageStruct.my.lastAttackReportId;
		Net.Client().attackGetPoint(reportId,star,point,exp);
	}
	/// <summary>
	/// Reports progress d at most twice per attack. Example: 0.3 sends nothing; 0.5 sends and sets
	/// bool40; 0.7 is then dropped; 0.95 sends and sets bool90. A first value of 0.95 sends only
	/// the high-band report.
	/// </summary>
	public static void attackSchedule(double d){
		if(stopAttacking || d<0.4){
			return;
		}
		if(d<0.9){
			if(!bool40)
				bool40=true;
			else
				return;
		}else{
			if(!bool90)
				bool90=true;
			else
				return;
		}
		int reportId = StorageStruct.my.lastAttackReportId;
		Net.Client().attackSchedule(reportId,d);
	}

	/// <summary>
	/// Runs once per attack: stopAttacking is set only at the end, because every flushed send below
	/// returns early while it is true. The guide is submitted first. Each timer that is still set
	/// is then disposed and its send run directly, so queued events reach the server before
	/// attackEnd.
	/// </summary>
	public static void endAttacking(){
		try{
			if(stopAttacking){
				return;
			}
			UIPGuide.self.submitGuide();
			if(sendHarvestTimeer!=null){
				sendHarvestTimeer.Dispose();
				sendHarvest(null);
			}
			if(sendDeadTimeer!=null){
				sendDeadTimeer.Dispose();
				sendDead(null);
			}
			if(sendDestroyBuildingTimeer!=null){
				sendDestroyBuildingTimeer.Dispose();
				sendDestroyBuilding(null);
			}
			if(sendDestroyTrapTimeer!=null){
				sendDestroyTrapTimeer.Dispose();
				sendDestroyTrap(null);
			}
			if(sendDropCharacterTimeer!=null){
				sendDropCharacterTimeer.Dispose();
				sendDropCharacter(null);
			}
			
			// In PVE, heroes and skills gain no experience once this NPC already has at least one
			// star recorded.
			bool isPVE = STown.stUser.isPVE;
			bool isExp = true;
			if(isPVE){
				int starNum = StorageStruct.my.getMyNPCStarNumById(STown.stUser.id);
				if(starNum>=1){
					isExp = false;
				}
			}
			int num ;
			SFHero sfhero;
			StHero stHero;
			ArrayList ar;
			StHeroSkill stHeroSkill;
			ar = SCfg.self.battle.offense.heros;
			num = ar.Count;
			foreach(SFUnit  fu in ar){
				if(fu is SFHero)
				{
					sfhero = fu as SFHero;
					if(sfhero==null){
						continue;
					}
					if(isExp){
						// Splits town hall level*10*star/3 evenly over num, which counts every
						// entry in the offense list. For example, level 6, 3 stars and 2 entries
						// give 6*10*3/3/2 = 30.
						int addExp = (int)(GLVar.town_Hall.lvl*10f*star/3f/num);
						sfhero.addHeroExp(addExp);
					}
					stHero = sfhero.HeroData;
					if(stHero==null){
						continue;
					}
					// Dispose does not null the field. Once the timer has been set, each hero in
					// this loop therefore sends its life here.
					if(setFromHeroLifeTimeer!=null){
						setFromHeroLifeTimeer.Dispose();
						sendFromHeroLife(stHero);
					}
					if(setFromHeroSkillTimeer!=null){
						setFromHeroSkillTimeer.Dispose();
						stHeroSkill = stHero.skill1;
						if(stHeroSkill!=null){
							if(isExp){
								// Skill experience is town hall level divided by num using integer
								// division, with a floor of 1. For example, level 5 with 2 entries
								// gives 2, and level 3 with 4 entries gives 1.
								int addExp = GLVar.town_Hall.lvl/num>1?GLVar.town_Hall.lvl/num:1;
								sfhero.addSkillExp(addExp);
							}
							Hashtable ht = new Hashtable();
							ht.Add("hero",stHero);
							ht.Add("skill",stHeroSkill);
							sendFromHeroSkill(ht);
						}
						stHeroSkill = stHero.skill2;
						if(stHeroSkill!=null){
							if(isExp){
								int addExp = GLVar.town_Hall.lvl/num>1?GLVar.town_Hall.lvl/num:1;
								sfhero.addSkillExp(addExp);
							}
							Hashtable ht = new Hashtable();
							ht.Add("hero",stHero);
							ht.Add("skill",stHeroSkill);
							sendFromHeroSkill(ht);
						}
					}
				}
			}
			// Defense heroes have their life and skills flushed the same way but get no hero
			// experience. num is now the defense list count.
			ar = SCfg.self.battle.defense.heros;
			num = ar.Count;
			foreach(SFUnit fu in ar){
				if(fu is SFHero){
					sfhero = fu as SFHero;
					if(sfhero==null){
						continue;
					}
					stHero = sfhero.HeroData;
					if(stHero==null){
						continue;
					}
					if(setToHeroLifeTimeer!=null){
						setToHeroLifeTimeer.Dispose();
						sendToHeroLife(stHero);
					}
					if(setToHeroSkillTimeer!=null){
						setToHeroSkillTimeer.Dispose();
						stHeroSkill = stHero.skill1;
						if(stHeroSkill!=null){
							if(isExp){
								int addExp = GLVar.town_Hall.lvl/num>1?GLVar.town_Hall.lvl/num:1;
								sfhero.addSkillExp(addExp);
							}
							Hashtable ht = new Hashtable();
							ht.Add("hero",stHero);
							ht.Add("skill",stHeroSkill);
							sendToHeroSkill(ht);
						}
						stHeroSkill = stHero.skill2;
						if(stHeroSkill!=null){
							if(isExp){
								int addExp = GLVar.town_Hall.lvl/num>1?GLVar.town_Hall.lvl/num:1;
								sfhero.addSkillExp(addExp);
							}
							Hashtable ht = new Hashtable();
							ht.Add("hero",stHero);
							ht.Add("skill",stHeroSkill);
							sendToHeroSkill(ht);
						}
					}
				}
			}
			// With stars, lootPoint is scaled by star/3 and rounded up. For example, 30 and 2
			// stars give 20, and 10 and 1 star give ceil(3.33) = 4. With no star, lostPoint is
			// used.
			if(star>0){
				point = (int)Mathf.Ceil(StorageStruct.attLoot.lootPoint/3f*star);
			}else{
				point = StorageStruct.attLoot.lostPoint;
			}
			StorageStruct.attLoot.attPoint = point;
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().attackEnd(reportId);
			stopAttacking = true;
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	
	/// <summary>
	/// Sends an attacking hero drop immediately. It is blocked while stopped or when newbie is
	/// above 100.
	/// </summary>
	public static void sendOffensiveHeroCoordinate(StAttackArmy attackArmy){
		if(stopAttacking || StorageStruct.my.newbie > 100){
			return;
		}
		int reportId = StorageStruct.my.lastAttackReportId ;
		Debug.Log("Net.Client ().dropHero ();"+reportId+"      英雄ID    "+attackArmy.gid+"         "+attackArmy.x+"         "+attackArmy.y);
		Net.Client().dropHero(reportId,attackArmy.gid, attackArmy.x, attackArmy.y,attackArmy.lazyTimeMs);
	}
	
	/// <summary>
	/// The hero's world x and z are sent as its map coordinates.
	/// </summary>
	public static void sendDefeneHeroCoordinate(SFHero sfhero){
		if(stopAttacking || StorageStruct.my.newbie > 100){
			return;
		}
		int reportId = StorageStruct.my.lastAttackReportId ;
		Vector3 v = sfhero.transform.position;
		Debug.Log("Net.Client ().setDefeneHero ();"+reportId+"      英雄ID    "+sfhero.HeroData.gid+"         "+v.x+"         "+v.z);
		Net.Client().setDefeneHero(reportId,sfhero.HeroData.gid, v.x, v.z);
	}
	
	private static bool isSetFromHeroLife = false;
	private static bool isSetToHeroLife = false;
	private static bool isSetFromHeroSkill = false;
	private static bool isSetToHeroSkill = false;
	
	/// <summary>
	/// Schedules a life report unless one is already pending. A second call within the window is
	/// ignored, even for another hero. The send reads life and exp from the stored hero when it
	/// fires.
	/// </summary>
	public static void setFromHeroLife(StHero hero){
		if(isSetFromHeroLife) return;
		isSetFromHeroLife = true;
		setFromHeroLifeTimeer = TimerEx.schedule(new TimerCallback(sendFromHeroLife),hero, 10*1000);
	}
	/// <summary>
	/// Casts obj to StHero, which is the type both the timer and endAttacking pass in.
	/// </summary>
	public static void sendFromHeroLife(object obj){
		isSetFromHeroLife = false;
		if(stopAttacking || StorageStruct.my.newbie > 100){
			return;
		}
		StHero hero = (StHero)obj;
		int reportId = StorageStruct.my.lastAttackReportId ;
		Net.Client().setFromHeroLife(reportId,hero.gid,hero.life,hero.exp);
	}
	public static void setToHeroLife(StHero hero){
		if(isSetToHeroLife) return;
		isSetToHeroLife = true;
		setToHeroLifeTimeer = TimerEx.schedule(new TimerCallback(sendToHeroLife),hero, 10*1000);
	}
	public static void sendToHeroLife(object obj){
		isSetToHeroLife = false;
		if(stopAttacking || StorageStruct.my.newbie > 100){
			return;
		}
		StHero hero = (StHero)obj;
		int reportId = StorageStruct.my.lastAttackReportId ;
		Net.Client().setToHeroLife(reportId,hero.gid,hero.life,hero.exp);
	}
	/// <summary>
	/// Hero and skill travel in one Hashtable because a timer callback takes a single object. The
	/// send reads them back under the same keys, "hero" and "skill".
	/// </summary>
	public static void setFromHeroSkill(StHero hero,StHeroSkill skill){
		if(isSetFromHeroSkill) return;
		isSetFromHeroSkill = true;
		Hashtable ht = new Hashtable();
		ht.Add("hero",hero);
		ht.Add("skill",skill);
		setFromHeroSkillTimeer = TimerEx.schedule(new TimerCallback(sendFromHeroSkill),ht, 10*1000);
	}
	public static void sendFromHeroSkill(object obj){
		isSetFromHeroSkill = false;
		if(stopAttacking || StorageStruct.my.newbie > 100){
			return;
		}
		Hashtable ht = (Hashtable)obj;
		StHero hero = (StHero)ht["hero"];
		StHeroSkill skill = (StHeroSkill)ht["skill"];
		int reportId = StorageStruct.my.lastAttackReportId ;
		Net.Client().setFromHeroSkill(reportId,hero.gid,skill.gid,skill.useCount,skill.curExp);
	}
	/// <summary>
	/// Mirrors setFromHeroSkill for the defending side, with its own pending flag and timer.
	/// </summary>
	public static void setToHeroSkill(StHero hero,StHeroSkill skill){
		if(isSetToHeroSkill) return;
		isSetToHeroSkill = true;
		Hashtable ht = new Hashtable();
		ht.Add("hero",hero);
		ht.Add("skill",skill);
		setToHeroSkillTimeer = TimerEx.schedule(new TimerCallback(sendToHeroSkill),ht, 10*1000);
	}
	public static void sendToHeroSkill(object obj){
		isSetToHeroSkill = false;
		if(stopAttacking || StorageStruct.my.newbie > 100){
			return;
		}
		Hashtable ht = (Hashtable)obj;
		StHero hero = (StHero)ht["hero"];
		StHeroSkill skill = (StHeroSkill)ht["skill"];
		int reportId = StorageStruct.my.lastAttackReportId ;
		Net.Client().setToHeroSkill(reportId,hero.gid,skill.gid,skill.useCount,skill.curExp);
	}
}
