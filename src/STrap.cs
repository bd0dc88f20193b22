/*
 * Places, removes and fires a trap. initTrap loads its record. addTrap registers it in
 * defense.traps and StorageStruct.my.traps and may queue another placement, and delDeco undoes
 * that registration and frees its grid cells. doAttack deals damage and then calls onDead. Most
 * fight callbacks forward to the base versions, while onHurt ignores damage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class STrap : SMapUnit {
	public static STrap self;
	public StTrap stTrap;
	
	public STrap(){
		// self points at the most recently constructed trap.
		self = this;
	}

	/// <summary>
	/// 对陷阱状态初始化
	/// </summary>
	public void initTrap(STown.State state,StTrap stTrap){
		this.stTrap=stTrap;
		id=stTrap.trap().ID;//stTrap.trap_id;
		init(stTrap.x,stTrap.y,stTrap.name(),1,state,false);//陷阱初始化时只有x,y是数据库产，其他大小颜色参数都是用从死数据库
		
	}
	
	/// <summary>
	/// 安放障碍物实现
	/// </summary>
	public void addTrap(){
		if(stTrap!=null){
			Database.Trap tdata=stTrap.trap();
			if(tdata!=null){
				IsUp=false;
				if(!IsUp){
					defense.traps.Add(this);
				}
				StorageStruct.my.traps.Add(stTrap);
				putDown();
				// If another trap can be placed, the next spot after mapXY is offered and mapXY is
				// saved in historicalCoordinates.
				bool isCanAdd=UIDataUtil.isCanAddNewObject(tdata);
				if(isCanAdd){
					Vector2 nextXY=STown.getNextXY(mapXY,tiled._num);
					GLVar.historicalCoordinates=mapXY;
					STown.self.addTrap(tdata,nextXY);
				}
				IsUp=true;
			}
			stTrap.isNew=false;
			UserTask.driveTask(2,stTrap.trap().ID.ToString());
		}
		
	}

	public void delDeco(){
		defense.traps.Remove(this);
		StorageStruct.my.traps.Remove(stTrap);
		STown.emptyLattice(poor(nowXY,initXY),tiled._num,this);
		UserTask.driveTask(2,stTrap.trap().ID.ToString());
		GameObject.Destroy(gameObject);
	}

	#region「FIGHT」
	public override void doAttack(){
		FData.addDestroyTrap(this);
		Database.Trap stTrap1=stTrap.trap();
		int castRadius=stTrap1.DamageRadius;
		int damage =stTrap1.Damage;//伤害量，未计算
		if (castRadius > 0) {//范围攻击
			// The radius is divided by GLVar.ratioOfDis. An ejector flings only the first unit in
			// range, skipping pekka and heroes, and returns before onDead. An empty list goes
			// straight to onDead.
			ArrayList arr = FPublic.getUnitsInRadius(this, target,castRadius/GLVar.ratioOfDis);
			foreach (SFUnit u in arr) {
				if (this is SEjector) {//弹簧技能
					SFCharacter fc=u as SFCharacter;
					if(!fc.isPekka() && !fc.isHero()){ fc.flyout();}
					return;
				}
				EffectHit.play(this, transform.position, FBullet.Type.Cannonball);
				SScreenShakes.play(null);
				SFCharacter fc2=u as SFCharacter;
				fc2.cannonBurst();
				u.onHurt(this, damage);//根据陷阱名字攻击力攻击范围爆炸伤害
			}
		}else{
			// With zero radius, only the current target is hurt.
			target.onHurt(this, damage);
		}
		onDead();
	}
	
	public override void doSearchTargert(){
		_doSearchTargert();	
	}

	public override void onBeTarget(SFUnit unit){
		_onBeTarget(unit);
	}

	public override void onDead(){
		_onDead();
	}
	
	public override void onHurt(SFUnit attacker, float hurt, bool isSpell = false){
		
	}

	public override void onNear(){
		_onNear();
	}

	public override void onSight(){
		_onSight();
	}

	public override void onTick(){
		_onTick();
	}

	public override void onRelieve(){
		_onRelieve();
	}

	public bool trapAttack(){//闪电风暴回放内部调用
		bool tmb=true;
		// Returns false when the trap deals no damage or is already dead.
		if(stTrap.trap().Damage<=0 || isDead){
			tmb=false;
		}
		return tmb;
	}
	#endregion
}
