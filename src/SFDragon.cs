/*
 * Dragon unit built on SFCharacter. init loads level-specific Dragon data and its role file.
 * Target search runs after a waitTime delay, picks the nearest unit and moves straight toward it
 * through reposition, then OnArriveTarget hands control back to the base attack cycle. doAttack
 * launches five fireballs at once from a firing point chosen by facing direction. Most other
 * overrides forward directly to the shared base implementations.
 */
using System;
using UnityEngine;
using Toolkit;

public class SFDragon : SFCharacter {

	public Transform firePointLeft;
	public Transform firePointLeftUp;
	public Transform firePointLeftDown;
	public Transform firePointRight;
	public Transform firePointRightUp;
	public Transform firePointRightDown;

	public override void init(int lev, FOffense offense, FDefense defense){
		SubCharacter subData = new SubCharacter();
		subData.data = data.DCharacters.getByNameAndLvl("Dragon", lev);
		subData.pbFilePath = "characters/Dragon/role.pb";
		mAttr = subData;

		_init(lev, offense, defense);
	}
	
	public override void doSearchTargert() {

		// The search is delayed through Invoke by method name, so the public _doSearchTargert must
		// keep that exact name.
		Invoke ("_doSearchTargert", waitTime);
	}

	public void _doSearchTargert() {
		// A living target that is not a wall is kept; a dead target or a wall triggers a new
		// search.
		if (_target != null && !_target.isDead && !_target.isWall) {
			return;
		}

		tempTarget = null;
		state = ESprite.State.PATH_FINDING;
		m_NearestUnit = FPublic.getNearestUnit(this);
		if (m_NearestUnit != null) {
			tempTarget = m_NearestUnit.gameObject;
			// No path request is made here; finishPathFinding moves directly toward the chosen
			// unit.
			finishPathFinding();
		} else {
			state = ESprite.State.IDLE;		
		}
	}
	
	public override void onGetPathPoints(GameObject target, Vector3[] points) {
		_onGetPathPoints(target, points);
	}
	
	public override void finishPathFinding () {
		if (tempTarget != null) {
			state = ESprite.State.ATTACK;
			if (target != null) {
				target.onRelieve();
			}
			target = tempTarget.GetComponent<SFUnit>();
			
			Vector3 pos = getTargetArrivePoint(target);
			UpdateRun(pos);
			reposition.repositionNow(pos, speed, arriveDistance, onMoveToTarget, finishMoveToTarget, true);
		}
	}
	
	void onMoveToTarget(object obj){
		setDepth ();
	}

	void finishMoveToTarget(object obj){
		reposition.isMoveNow = false;
		setDepth ();
		OnArriveTarget (null);
	}

	public override void doAttack() {
		if (isDead) {
			return;
		}
		if (target == null || target.isDead || !isArriveTarget) {
			target = null;
			doSearchTargert();
			return;
		}

		// The fourth argument grows by 0.1 per bullet (0, 0.1, 0.2, 0.3, 0.4), and each bullet
		// gets a random force from NextInt(-10, 10) on both axes. Only the first bullet reports
		// through onFinishAttack; the other four only return themselves to the pool in
		// finishAttack.
		for(int i = 0; i < 5; i++) {
			FBullet bullet = SCfg.self.bulletPool.borrowObject();
			float forceX = NumEx.NextInt(-10, 10);
			float forceY = NumEx.NextInt(-10, 10);
			Vector3 firePoint = getFirePoint();
			if(i == 0) {
				bullet.fire(FBullet.Type.fireball, this, _target, i*0.1f, false, onFinishAttack, firePoint, new Vector2(forceX, forceY), 1.5f);
			} else {
				bullet.fire(FBullet.Type.fireball, this, _target, i*0.1f, false, finishAttack, firePoint, new Vector2(forceX, forceY), 1.5f);
			}
		}

		FPublic.playSound(mAttr.AttackEffect);
	}

	void finishAttack(object obj) {

		FBullet bullet = (FBullet)obj;
		SCfg.self.bulletPool.returnObject(bullet);
	}

	/// <summary>
	/// Maps the six facing directions to their firing transforms; any other direction falls back to
	/// the role's own local position.
	/// </summary>
	Vector3 getFirePoint() {
		switch(currDirec) {
			case Utl.Direction.right:
				return firePointRight.localPosition;
			case Utl.Direction.left:
				return firePointLeft.localPosition;
			case Utl.Direction.rightForward:
				return firePointRightUp.localPosition;
			case Utl.Direction.leftForward:
				return firePointLeftUp.localPosition;
			case Utl.Direction.rightBack:
				return firePointRightDown.localPosition;
			case Utl.Direction.leftBack:
				return firePointLeftDown.localPosition;
			default:
				return role.transform.localPosition;
		}
	}
	
	public override void onDead(){
		_onDead(true);
		
	}
	
	public override void onHurt(SFUnit attacker, float hurt, bool isSpell = false){
		_onHurt(attacker, hurt);
	}

	public override void onNear() {
		_onNear();
	}
	
	public override void onSight() {
		_onSight();
	}
	
	public override void onTick(){
		
		_onTick();
	}
	
	public override void onBeTarget(SFUnit unit){
		_onBeTarget(unit);
	}

	public override Vector3 getTargetArrivePoint(SFUnit target) {
		return _getTargetArrivePoint(target);
	}
	
	public override void onRelieve(){
		_onRelieve();
	}

	
}
