/*
 * The WallBreaker troop. init loads WallBreaker data at the given level and its role file. The
 * search takes the nearest unit directly as its target. doAttack applies one cannonball hit
 * through _doTargetHurt and then calls onDead, so each wall breaker attacks only once. The other
 * callbacks forward to the base helpers.
 */
using UnityEngine;
using System;

public class SFWallBreaker : SFCharacter{
	public override void init(int lev, FOffense offense, FDefense defense) {
		SubCharacter mAttr = new SubCharacter();
		mAttr.data = data.DCharacters.getByNameAndLvl("WallBreaker", lev);
		mAttr.pbFilePath = "characters/WallBreaker/role.pb";
		this.mAttr = mAttr;
		_init(lev, offense, defense);
	}
	
	/**
	 * do search target's action
	 */
	public override void doSearchTargert() {
		// PATH_FINDING also works as a re-entry guard. When no nearest unit is found the state
		// stays PATH_FINDING, so later searches return early.
		if (state == ESprite.State.PATH_FINDING)
			return;

		state = ESprite.State.PATH_FINDING;
		m_currNearestUnit = FPublic.getNearestUnit(this);
		if (m_currNearestUnit != null) {
			state = ESprite.State.ATTACK;
			_target = m_currNearestUnit;
		}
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
		if (target == null || target.isDead || !isArriveTarget) {
			target = null;
			doSearchTargert();
			return;
		}
		
		role.resetAttackType();
		FPublic.playSound(mAttr.AttackEffect);
		_doTargetHurt(FBullet.Type.Cannonball);
		
		// The wall breaker dies right after its hit.
		onDead();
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
