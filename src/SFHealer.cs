/*
 * Healer unit that targets the character returned by FPublic.getBadestHealthChar and fires
 * HealerEnergy bullets at it. After a first waitTime delay, the search repeats on its own timer
 * derived from AttackSpeed, and only while alive in fight or playback mode. Each search picks a
 * target and moves into range if needed. It attacks only while that target is below full
 * hitpoints.
 */
using System;
using UnityEngine;
using Toolkit;

public class SFHealer : SFCharacter {


	public override void init(int lev, FOffense offense, FDefense defense){
		SubCharacter subData = new SubCharacter();
		subData.data = data.DCharacters.getByNameAndLvl("Healer", lev);
		subData.pbFilePath = "characters/Healer/role.pb";
		mAttr = subData;

		_init(lev, offense, defense);
	}
	
	public override void doSearchTargert() {
		Invoke("_doSearchTargert", waitTime);
	}
	
	public void _doSearchTargert() {
		if(!(GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack) || isDead) {
			return;
		}
		
		tempTarget = null;
		m_NearestUnit = FPublic.getBadestHealthChar(this);
		if (m_NearestUnit != null) {
			tempTarget = m_NearestUnit.gameObject;
			finishPathFinding();
		} else {
			//no move ,no attack
		}
		
		// Cancelling first keeps a single pending search, which repeats every AttackSpeed / 800
		// seconds; for example, 1600 gives 2 seconds.
		CancelInvoke("_doSearchTargert");
		Invoke("_doSearchTargert", mAttr.AttackSpeed / 800);
	}
	
	public override void onGetPathPoints(GameObject target, Vector3[] points) {
		_onGetPathPoints(target, points);
	}
	
	public override void finishPathFinding () {
		
		if (tempTarget != null) {
			// The old target is released only when the new one is a different unit.
			if (target != null && tempTarget.GetComponent<SFUnit>() != target) {
				target.onRelieve();
			}				
			target = tempTarget.GetComponent<SFUnit>();
			// A target at full hitpoints leaves the healer idle, though it still moves toward it.
			if(((SFCharacter)target).mAttr.Hitpoints != target.currHitpoints) {
				state = ESprite.State.ATTACK;				
			} else {
				state = ESprite.State.IDLE;
			}
			if(!inAttackRange(target)) {
				Vector3 pos = getTargetArrivePoint(target);
				UpdateRun(pos);
				reposition.repositionNow(pos, speed, arriveDistance, onMoveToTarget, finishMoveToTarget, true);
			} else {
				finishMoveToTarget(null);
			}
		}
	}
	
	void onMoveToTarget(object obj){
		setDepth ();
	}
	
	void finishMoveToTarget(object obj){
		reposition.isMoveNow = false;
		setDepth ();
		// Arrival counts only in the attack state, so an idle move toward a full-health unit does
		// not enable doAttack.
		if(state == ESprite.State.ATTACK) {
			isArriveTarget = true;
			attackDirec();
		}
	}

	public override void doAttack() {
		// Attacking stops and the state returns to idle once the target is back at full hitpoints.
		if (isDead || !isArriveTarget || (target != null && ((SFCharacter)target).mAttr.Hitpoints == target.currHitpoints)) {
			state = ESprite.State.IDLE;
			return;
		}
		if (target == null || target.isDead) {
			target = null;
			return;
		}
		role.resetAttackType();

		FBullet bullet = SCfg.self.bulletPool.borrowObject();
		float forceX = NumEx.NextInt(-10, 10);
		float forceY = NumEx.NextInt(-10, 10);
		bullet.fire(FBullet.Type.HealerEnergy, this, _target, 0, false, onFinishAttack, role.transform.localPosition, new Vector2(forceX, forceY), 1.5f);
		FPublic.playSound(mAttr.AttackEffect);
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
	
	public override void onRelieve () {
		_onRelieve();
	}
}
