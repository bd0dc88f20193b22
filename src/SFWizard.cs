/*
 * The Wizard troop. init loads Wizard data at the given level and its role file, then calls the
 * shared _init. The search keeps a live target that is not a wall. doAttack re-searches for a dead
 * or unreached target; otherwise it plays smoke and fires a wizard projectile through _doAttack
 * with an extra 2f argument.
 */
using UnityEngine;
using System;

public class SFWizard : SFCharacter{
	public override void init(int lev, FOffense offense, FDefense defense) {
		SubCharacter mAttr = new SubCharacter();
		mAttr.data = data.DCharacters.getByNameAndLvl("Wizard", lev);
		mAttr.pbFilePath = "characters/Wizard/role.pb";
		this.mAttr = mAttr;
		_init(lev, offense, defense);
	}
	
	/**
	 * do search target's action
	 */
	public override void doSearchTargert(){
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
		if (target == null || target.isDead || !isArriveTarget) {
			target = null;
			doSearchTargert();
			return;
		}
		// The smoke is placed 0.2 on z from the wizard's position.
		EffectSmoke_s1.play(this.transform.position + new Vector3(0f, 0f, 0.2f));
		_doAttack(FBullet.Type.wizard_projectile, 2f);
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
