/*
 * Defines the PEKKA troop. init builds its attribute record from PEKKA data at the given level and
 * its role file path, then calls the shared _init. The search keeps the current target while it is
 * alive and not a wall. doAttack drops a dead or unreached target and searches again; otherwise it
 * plays the attack sound and applies hurt through _doTargetHurt. The other callbacks forward to
 * the base helpers.
 */
using UnityEngine;
using System;

public class SFPekka : SFCharacter{
	public override void init(int lev, FOffense offense, FDefense defense) {
		SubCharacter mAttr = new SubCharacter();
		mAttr.data = data.DCharacters.getByNameAndLvl("PEKKA", lev);
		mAttr.pbFilePath = "characters/PEKKA/role.pb";
		this.mAttr = mAttr;
		_init(lev, offense, defense);
	}
	
	/**
	 * do search target's action
	 */
	public override void doSearchTargert() {
		if (_target != null && !_target.isDead && !_target.isWall) {
			return;
		}
		_doSearchTargert();
	}
	
	/// <summary>
	/// Exposes the base search under this name, and doSearchTargert calls it.
	/// </summary>
	public void _doSearchTargert() {
		base._doSearchTargert();
	}
	
	public override void onGetPathPoints(GameObject target, Vector3[] points) {
		_onGetPathPoints(target, points);
	}

	public override void finishPathFinding() {
		_finishPathFinding();
	}
	
	/**
	 * do attack action
	 */
	public override void doAttack() {
		if (isDead) {
			return;
		}
		// An unreached target also triggers a new search, so hurt is applied only after arrival.
		if (target == null || target.isDead || !isArriveTarget) {
			target = null;
			doSearchTargert();
			return;
		}
		role.resetAttackType();
		FPublic.playSound(mAttr.AttackEffect);
		_doTargetHurt(FBullet.Type.arrow);
	}
	
	/**
	 * do dead action
	 */
	public override void onDead() {
		_onDead(true);
	}
	
	public override void onHurt(SFUnit attacker, float hurt, bool isSpell = false) {
		_onHurt(attacker, hurt);
	}
	
	public override void onNear() {
		_onNear();
	}
	
	public override void onSight() {
		_onSight();
	}

	public override void onTick() {
		_onTick();
	}
	
	/**
	 * do target action
	 */
	public override void onBeTarget(SFUnit unit) {
		_onBeTarget(unit);
	}
	
	public override Vector3 getTargetArrivePoint(SFUnit target) {
		return _getTargetArrivePoint(target);
	}
	
	public override void onRelieve() {
		_onRelieve();
	}
}
