/*
 * Goblin unit on SFCharacter. init loads level-specific Goblin data and its role file, and the
 * hurt, death, sight, tick, targeting and path hooks forward to the shared base methods. Attacks
 * reset the role's attack type, play the attack sound and apply damage through _doTargetHurt using
 * the arrow bullet type.
 */
using System;
using UnityEngine;
using Toolkit;

public class SFGoblin : SFCharacter {


	public override void init(int lev, FOffense offense, FDefense defense){
		SubCharacter subData = new SubCharacter();
		subData.data = data.DCharacters.getByNameAndLvl("Goblin", lev);
		subData.pbFilePath = "characters/Goblin/role.pb";
		mAttr = subData;

		_init(lev, offense, defense);
	}
	
	public override void doSearchTargert() {
		// The current target is kept while it is alive and not a wall; otherwise the base search
		// runs.
		if (_target != null && !_target.isDead && !_target.isWall) {
			return;
		}
		
		_doSearchTargert();
	}
	
	public void _doSearchTargert() {
		base._doSearchTargert();
	}

	public override void doAttack() {
		if (isDead) {
			return;
		}
		// If the target is gone, dead or not yet reached, attacking gives way to a new search.
		if (target == null || target.isDead || !isArriveTarget) {
			target = null;
			doSearchTargert();
			return;
		}

		role.resetAttackType();

		FPublic.playSound(mAttr.AttackEffect);

		_doTargetHurt(FBullet.Type.arrow);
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
	
	public override void onGetPathPoints(GameObject itarget, Vector3[] points) {
		_onGetPathPoints(itarget, points);
	}
	
	public override void finishPathFinding () {
		_finishPathFinding();
	}
}
