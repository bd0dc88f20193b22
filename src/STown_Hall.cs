/*
 * Drives a base building that also hosts heroes. initLocalPosition places it, setImg and
 * controlSmoke pick level art and effects, and createHero spawns heroes that are tracked in
 * heroObjs. For each hero spawned in normal mode, heroStatus computes the regeneration delay and
 * schedules a timed method by name with Invoke; that method, or an earlier initiativeUpdate,
 * reinitializes the hero. goHome sends a hero back, and goHomeCallBack pools it, cancels its
 * pending timer and drops it from heroObjs and STown.characters. The four hero-name switches in
 * heroStatus, goHomeCallBack and initiativeUpdate must stay in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class STown_Hall : SBuilding {
	public float now_gold_Resources;//主基地金矿保存的总资源
	public int gold_resources;//可存储的资源
	public bool is_gold_Full=false;//可存储的资源是否已经满了

	public float now_elixir_Resources=0;
	public int elixir_resources;
	public bool is_elixir_Full=false;

	
	public GameObject emitter;//烟的发射器
	public GameObject luminousEfficiency;//冒烟资源
	
	/// <summary>
	/// Holds heroes spawned by createHero in normal mode and returning heroes deployed at the door.
	/// getHeroByName searches this list, and goHomeCallBack removes from it.
	/// </summary>
	private ArrayList heroObjs=new ArrayList();
	
	public void initLocalPosition(){
		if(initXY==Vector3.zero){//如果不是从数据库初始化(比如主基地升级,刚刚购买的时候)
			int Y=777-tiled._num*21;
			this.transform.localPosition=new Vector3(0,Y,0);
		}else{
			sfWorker=null;
			if(mainPanel!=null)NGUITools.SetActive(mainPanel.gameObject,true);
			if(shadowSprite!=null)NGUITools.SetActive(shadowSprite.gameObject,true);
			if(progressBar!=null) progressBar.hide();
			Transform tf=this.transform.Find("Fence_const");
			if(tf!=null)Destroy(tf.gameObject);//修理中/升级中
			if(Obstacle!=null)NGUITools.SetActive(Obstacle,true);
			if(ruinsSprite!=null)NGUITools.SetActive(ruinsSprite.gameObject,false);
			// Restored buildings start with an empty hero list, so heroes spawned earlier are no
			// longer found by name.
			heroObjs=new ArrayList();
			this.transform.localPosition=initXY;
			isClick=true;
			isDrag=true;
		}
		NGUITools.SetActive(this.gameObject,true);
		mapXY=Vector2.zero;
	}
	
	//控制放烟的动作
	public void controlSmoke(){
		// The glow is hidden while the building is a foundation (positive cooldown), reserved, or
		// in fight or playback mode.
		if((stBuilding.cooldown>0) ||//地基
		   stBuilding.isReservation ||//预约中
		   GLVar.currMode == GLVar.Mode.fight ||//战斗模式
		   GLVar.currMode == GLVar.Mode.playBack)//回放模式
		{
			NGUITools.SetActive(luminousEfficiency,false);
		}else{
			NGUITools.SetActive(luminousEfficiency,true);
		}
		
		int tfLvl=lvl;
		// The emitter is hidden under the same conditions, and also at level 1 or lower.
		if(tfLvl<=1
		   || stBuilding.cooldown>0//地基
		   || stBuilding.isReservation//预约中
		   || GLVar.currMode == GLVar.Mode.fight//战斗模式
		   || GLVar.currMode == GLVar.Mode.playBack)//回放模式
		{
			NGUITools.SetActive(emitter,false);
		}else{
			Vector3 tmpV3=Vector3.zero;
			if(SCfg.isReduceResource) tfLvl=9;//内存过低+2
			// Levels 2 to 5 use the first offset and levels 6 to 9 the second; reduce-resource
			// mode forces 9. Any other level keeps the zero vector, which puts the emitter at the
			// local origin.
			switch (tfLvl) {
			case 2:case 3:case 4:case 5:
				tmpV3=new Vector3(48.22f,128.53f,-5);
				break;
			case 6:case 7:case 8:case 9:
				tmpV3=new Vector3(24f,120.11f,-5);
				break;
			}

			emitter.transform.localPosition=tmpV3;
			NGUITools.SetActive(emitter,true);
		
		}
	}
	
	public Vector3 getPatrolPoint(float _radius){
		// The radius is divided by GLVar.ratioOfDis and truncated: with _radius 50 and a ratio of
		// 10 it becomes 5. Each axis then gets its own random offset and random sign.
		int radius=((int)(_radius/GLVar.ratioOfDis));
		int xr=Toolkit.NumEx.NextInt(radius);
		int yr=Toolkit.NumEx.NextInt(radius);
		Vector3 tmpV3 = transform.localPosition;
		bool isAdd=Toolkit.NumEx.NextBool();
		if(isAdd){//往上偏移
			tmpV3.x+=xr;	
		}else{
			tmpV3.x-=xr;	
		}
		
		bool isAdd2=Toolkit.NumEx.NextBool();
		if(isAdd2){//往上偏移
			tmpV3.y+=yr;	
		}else{
			tmpV3.y-=yr;	
		}
		
		//考虑边缘问题
		//而求得的点转换为地图坐标后，
		//如果坐标小于0或大于39，则以行列的最小值和最大值为准，计算点
		SMapUnit tmp = this;
		// The point is turned into grid cells and clamped to 0..39 per axis. Both checks run
		// separately, so a point with x below 0 and y above 39 is rebuilt twice, the second time
		// from the already clamped cell.
		Vector3 MapCoordinates=tmp.poor(tmpV3,tmp.InitXY);//MapCoordinates是转换后的地图坐标

		Vector2 unitLxy=STown.getByMapXy(MapCoordinates.x,MapCoordinates.y);
		if(unitLxy.x<0 || unitLxy.y<0){
			if(unitLxy.x<0)unitLxy.x=0;
			if(unitLxy.y<0)unitLxy.y=0;
			tmpV3=STown.getByXy(unitLxy.x,unitLxy.y)+tmp.InitXY;
		}
		
		if(unitLxy.x>39 || unitLxy.y>39){
			if(unitLxy.x>39)unitLxy.x=39;
			if(unitLxy.y>39)unitLxy.y=39;
			tmpV3=STown.getByXy(unitLxy.x,unitLxy.y)+tmp.InitXY;
		}
	
		// Placing the shared emptyObj at the local point and reading its position converts the
		// result to world coordinates; emptyObj is left moved.
		SCfg.self.emptyObj.transform.localPosition=tmpV3;
		
		return SCfg.self.emptyObj.transform.position;
	}
	
	public void createHero(StHero sthero,bool isGo){
		int radius = sthero.hero.PatrolRadius;//patidol根据半径随机
		Vector3 v3 = Vector3.zero;
		string name=sthero.hero.Name;
		// For a return trip, an already tracked hero with that name is sent to troop housing;
		// otherwise a new one is deployed at the door below.
		if(isGo){//回家去
			v3 = door.transform.position;
			SFHero hero=getHeroByName(name);	
			if(hero){
				hero.moveToTroopHousing();
				return;
			}
		}else{
				// Fight uses a random patrol point and playback uses the recorded x and y. Both
				// deploy through the battle and return, so these heroes are not added to heroObjs
				// or STown.characters and get no regeneration timer.
				if(GLVar.currMode == GLVar.Mode.playBack ||GLVar.currMode == GLVar.Mode.fight){
				
					if(GLVar.currMode == GLVar.Mode.fight){//战斗
						v3 = getPatrolPoint(radius);
					}else{//回放
						v3 = new Vector3(sthero.x,0,sthero.y);
						Debug.Log("v3 = "+v3);
					}
							
					SCfg.self.battle.deployCharacter(sthero,v3,null,SCfg.self.battle.defense,false);
					return;
				}
			v3 = getPatrolPoint(radius);
		}
		
		SFCharacter f = FPublic.deployCharacter(sthero,v3,null,SCfg.self.battle.defense);
		// The cast requires the deployed character to be an SFHero; the Contains check keeps
		// STown.characters free of duplicates.
		heroObjs.Add((SFHero)f);
		heroStatus(name,sthero);
		if(!STown.characters.Contains(f)){
			STown.characters.Add(f);
		}
	}
	//根据英雄休息状态自我更新
	public void heroStatus(string heroName,StHero sthero){
		// Regeneration is scheduled only in normal mode, and only for heroes that cannot fight
		// yet.
		if(GLVar.currMode!=GLVar.Mode.normal) return;
		if(UIDataUtil.isHeroCanFight(sthero)) return;//英雄状态可用，返回
		double HP=UIDataUtil.getHeroFullHitpoints(sthero);//英雄满血量


		// Example: full HP 1000 at rate 50 gives cHp 500, and life 200 leaves a gap of 300. With
		// 10 regeneration minutes and a divisor of 1, speed is 100 per minute, about 1.67 per
		// second, so the timer fires after 180 seconds.
		double cHp=HP*(UIDataUtil.getHeroCanFightRate()/100);//变为可用的HP
		double now=sthero.life;//当前的HP
		if(now>=cHp)return;//当前HP大于可用的HP
		double now2cHp=cHp-now;//相差的HP
		
		double mTime=sthero.hero.RegenerationTimeMinutes;
		mTime=mTime/UIDataUtil.getHDValForHeroHPSkill(true);//根据科技修改回血时间,则原总回血时间不变
		double speed =HP/mTime;//每分钟回血速度
		double s_speed=speed/60;//转换为每秒回复速度
		
		float s_time= (float)(now2cHp/s_speed);//多少秒回满血

		// Invoke calls methods by name, so these strings must match the update methods below; any
		// other hero name schedules nothing.
		switch (heroName) {
		case "Barbarian King":
			Invoke("updateBarbarianKing",s_time);
			break;
		case "Archer Queen":
			Invoke("updateArcherQueen",s_time);
			break;
		case "Archmage":
			Invoke("updateArchmage",s_time);
			break;
		case "Gnome Engineer":
			Invoke("updateEngineer",s_time);
			break;
		}
	}
	
	/// <summary>
	/// Timer target: refreshes the hero's HP data and reinitializes the hero, and does nothing if
	/// the hero is no longer tracked. The three methods below do the same for their names.
	/// </summary>
	public void updateBarbarianKing(){
		SFHero hero =getHeroByName("Barbarian King");
		if(hero!=null){
			UIDataUtil.refreshHeroCurHP(hero.HeroData,-1);
			hero.init(hero.lvl,null,SCfg.self.battle.defense,hero.HeroData);//重新初始化
		}
	}
	
	public void updateArcherQueen(){
		SFHero hero =getHeroByName("Archer Queen");
		if(hero!=null){
			UIDataUtil.refreshHeroCurHP(hero.HeroData,-1);
			hero.init(hero.lvl,null,SCfg.self.battle.defense,hero.HeroData);//重新初始化
		}
	}
	
	public void updateArchmage(){
		SFHero hero =getHeroByName("Archmage");
		if(hero!=null){
			UIDataUtil.refreshHeroCurHP(hero.HeroData,-1);
			hero.init(hero.lvl,null,SCfg.self.battle.defense,hero.HeroData);//重新初始化
		}
	}

	public void updateEngineer(){
		SFHero hero =getHeroByName("Gnome Engineer");
		if(hero!=null){
			UIDataUtil.refreshHeroCurHP(hero.HeroData,-1);
			hero.init(hero.lvl,null,SCfg.self.battle.defense,hero.HeroData);//重新初始化
		}
	}
	
	public void goHome(StHero sthero){
		ArrayList characters= STown.characters;
		// Only the first SFHero with a matching gid is sent home; goHomeCallBack runs when it
		// arrives.
		foreach (SFCharacter f in characters) {
			if(f.mAttr.gid==sthero.gid && f is SFHero){
				SFHero h=(SFHero)f;
				h.goHome(this.goHomeCallBack);
				break;
			}
		}
	}

	public void goHomeCallBack(object obj){
		Debug.Log("-----------------------goHomeCallBack---------------------");
		// obj must be a MonoBehaviour carrying an SFCharacter. It is returned to the pool and
		// removed from the town list before being deactivated.
		SFCharacter sf=((MonoBehaviour)obj).GetComponent<SFCharacter>();
		CharacterPool.returnObj(sf);
		STown.characters.Remove(sf);
		if(sf is SFHero){
			SFHero hero=(SFHero)sf;
			// Cancelling the pending regeneration timer keeps it from reinitializing a hero that
			// is already pooled.
			switch(hero.HeroData.hero.Name){
			case "Barbarian King":
				CancelInvoke("updateBarbarianKing");
				break;
			case "Archer Queen":
				CancelInvoke("updateArcherQueen");
				break;
			case "Archmage":
				CancelInvoke("updateArchmage");
				break;
			case "Gnome Engineer":
				CancelInvoke("updateEngineer");
				break;
			}
			heroObjs.Remove(hero);
		}
		NGUITools.SetActive(sf.gameObject,false);
	}


	public void setImg(GameObject mainPanel){

		Transform transform=mainPanel.transform.Find("mainSprite");
		if(transform!=null){
			UISprite sprite=transform.GetComponent<UISprite>();
			string spritename="Town Hall_Town Hall";
			// The sprite name is the base plus the level, so level 4 gives Town Hall_Town Hall4;
			// reduce-resource mode forces the level 9 art and size. Levels outside 1 to 9 leave
			// scale and position at zero.
			int tflvl=lvl;
			if(SCfg.isReduceResource) {
				spritename="Town Hall_Town Hall9";
				tflvl=9;//内存过低+2
			}else{
				spritename+=lvl;
			}
			
			sprite.spriteName=spritename;

			
			Vector3 scale=Vector3.zero;
			Vector3 v3=Vector3.zero;
			switch (tflvl) {
			case 1:
				scale=new Vector3(151,160,0);
				v3=new Vector3(26.5f,9.5f,0);
				break;
			case 2:
				scale=new Vector3(151,163,0);
				v3=new Vector3(26.5f,9.5f,0);
				break;
			case 3:
				scale=new Vector3(151,166,0);
				v3=new Vector3(26.5f,9.5f,0);
				break;
			case 4:
				scale=new Vector3(151,166,0);
				v3=new Vector3(26.5f,9.5f,0);
				break;
			case 5:
				scale=new Vector3(162,176,0);
				v3=new Vector3(26.5f,9.5f,0);
				break;
			case 6:
				scale=new Vector3(145,173,0);
				v3=new Vector3(26.5f,15.5f,0);
				break;
			case 7:
				scale=new Vector3(145,180,0);
				v3=new Vector3(26.5f,15.5f,0);
				break;
			case 8:
				scale=new Vector3(145,181,0);
				v3=new Vector3(26.5f,15.5f,0);
				break;
			case 9:
				scale=new Vector3(145,181,0);
				v3=new Vector3(26.5f,15.5f,0);
				break;
			}
			sprite.transform.localScale=scale;
			sprite.transform.localPosition=v3;
		}
		
	}

	//根据实际名字(rcName)判断英雄是否是正确英雄
	public SFHero getHeroByName(string name){
		// Returns the first tracked hero whose data name matches, or null.
		if(heroObjs.Count>0){
			foreach(SFHero nextHero in heroObjs){
				if(nextHero.HeroData.hero.Name==name){
					return nextHero;
				}
			}
		}
		return null;
	}
	
	//基地状态更新
	public void initiativeUpdate(StHero sthero){
		// Cancels the pending timer and reinitializes the hero at once, without the HP refresh the
		// timed methods do; unknown or untracked heroes are ignored.
		if(sthero==null)return;
		SFHero hero =getHeroByName(sthero.hero.Name);
		if(hero==null)return ;
		switch (sthero.hero.Name) {
		case "Barbarian King":
			CancelInvoke("updateBarbarianKing");
			break;
		case "Archer Queen":
			CancelInvoke("updateArcherQueen");
			break;
		case "Archmage":
			CancelInvoke("updateArchmage");
			break;
		case "Gnome Engineer":
			CancelInvoke("updateEngineer");
			break;
		}
		
		hero.init(hero.lvl,null,SCfg.self.battle.defense,hero.HeroData);//重新初始化
	}
}
