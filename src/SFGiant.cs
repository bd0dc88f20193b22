/*
 * Giant unit built on SFCharacter. init loads level-specific Giant data and its role file, and
 * every other hook forwards to the shared base behavior. Its attack resets the role's attack type,
 * plays the attack sound and applies damage through _doTargetHurt with the arrow bullet type, but
 * only after a live target has been reached.
 */
using System;
using UnityEngine;
using Toolkit;

public class SFGiant : SFCharacter {

	public override void init(int lev, FOffense offense, FDefense defense){
		SubCharacter subData = new SubCharacter();
		subData.data = data.DCharacters.getByNameAndLvl("Giant", lev);
		subData.pbFilePath = "characters/Giant/role.pb";
		mAttr = subData;

		_init(lev, offense, defense);
	}

	public override void doAttack() {
		if (isDead) {
			return;
		}
		// Without a live, reached target, the attack turns into a fresh search instead.
		if (target == null || target.isDead || !isArriveTarget) {
			target = null;
			doSearchTargert();
			return;
		}
		
		role.resetAttackType();
		
		FPublic.playSound(mAttr.AttackEffect);
		
		_doTargetHurt(FBullet.Type.arrow);
	}
	
	public override void doSearchTargert() {
		// A search runs only when the current target is missing, dead or a wall.
		if (_target != null && !_target.isDead && !_target.isWall) {
			return;
		}
		
		_doSearchTargert();
	}
	
	public void _doSearchTargert() {
		base._doSearchTargert();
	}
	
	public override void onGetPathPoints(GameObject target, Vector3[] points) {
		_onGetPathPoints(target, points);
	}
	
	public override void finishPathFinding () {
		_finishPathFinding();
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
