/*
 * Runs a hero unit in battle. init copies a saved hero record (life and two skills) onto the unit,
 * then either stuns the hero or applies the bonuses of its passive skill. Incoming damage goes
 * through onHurt, which can reflect damage, reduces it by recoveryAddition, and writes the
 * remaining life back to HeroData and to FData. An active skill runs in this order: playMainSkill,
 * then skillAttack after a delay, then doSkillAttack, with doSkillHurt applying the damage.
 * currPlaySkill, skillTarget and skillTargetPos carry state between these steps, and experience
 * gains are saved the same way.
 */
using UnityEngine;
using System.Collections;

public class SFHero : SFCharacter {
	/**
	 * -------------------------fields---------------------------------
	 */
	public StHeroSkill				mainSkill;		//主动技能
	public StHeroSkill				subSkill;		//辅助技能
	/// <summary>
	/// Counter compared with ReleaseProbability in playMainSkill; doSkillAttack resets it to 0, so
	/// the next cast must wait for it to build up again.
	/// </summary>
	public int						attackNum;		//通用的攻击次数
	/// <summary>
	/// Saved hero record; onHurt, addHeroExp and addSkillExp change it directly and push it to
	/// FData.
	/// </summary>
	public StHero					HeroData;
	[HideInInspector] public bool			isNotifyServer;	//是否已经提醒了服务器， 在找到工具人的时候
	[HideInInspector] public GameObject	swoon;		//昏迷
	public GameObject		effectMianShang;	//面伤
	/// <summary>
	/// Fraction of incoming damage removed in onHurt; playSubSkill sets it from a percent value, so
	/// 25 becomes 0.25.
	/// </summary>
	public float				recoveryAddition;	//恢复力
	/// <summary>
	/// Fraction of positive, non-spell damage that onHurt sends back to the attacker.
	/// </summary>
	public float				DamageBackAddition;	//反弹的伤害
	/// <summary>
	/// Fraction of mAttr.Damage that suckBlood restores.
	/// </summary>
	public float				SuckBloodAddition;	//吸血
	/// <summary>
	/// Target chosen by playMainSkill and read later by skillAttack and doSkillHurt.
	/// </summary>
	public SFUnit				skillTarget;
	public StHeroSkill			currPlaySkill;
	public bool					isSkillPlaying;
	/// <summary>
	/// Refreshed from skillTarget in playMainSkill and doSkillHurt; doSkillHurt falls back on it
	/// for the hit effect position.
	/// </summary>
	public Vector3				skillTargetPos = Vector3.zero;	//技能位置
	
	public override void init(int lev, FOffense offense, FDefense defense) {
		_init(lev, offense, defense);
	}
	public void init(int lev, FOffense offense, FDefense defense, StHero hero) {
		// HeroData is set before the three-argument init runs. currHitpoints is then taken from
		// hero.life and capped at full hitpoints, so a life of 1200 with a maximum of 1000 gives
		// 1000.
		HeroData = hero;
		init(lev, offense, defense);
		currHitpoints = hero.life;
		int max = UIDataUtil.getHeroFullHitpoints(hero);
		currHitpoints = currHitpoints > max ? max : currHitpoints;
		
		attackNum = 0;
		isNotifyServer = false;
		isSkillPlaying = false;
		currPlaySkill = null;
		mainSkill = hero.skill1;
		subSkill = hero.skill2;
		
		// A hero that cannot fight shows the stun effect. It is marked dead and idle only in fight
		// or playback mode, so in other modes it stays alive but appears stunned.
		if (!UIDataUtil.isHeroCanFight(HeroData)) {
			if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack) {
				isDead = true;
				state = ESprite.State.IDLE;
			}
			// The stun effect is created once and reused afterward, here and in onDead; clean
			// destroys it.
			if (swoon == null) {
				swoon = Utl.cloneRes("fight/EffectXuanYun");
				swoon.transform.parent = this.transform;
				swoon.transform.localPosition = new Vector3(0f, 55f, -5f);
				swoon.transform.localEulerAngles = Vector3.zero;
			} else {
				NGUITools.SetActive(swoon, true);
			}
		} else {
			if (swoon != null) {
				NGUITools.SetActive(swoon, false);
			}
			
			// Passive skill bonuses are applied only in fight or playback mode.
			if(GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
				playSubSkill();
		}
	}
	
	public override void onGetPathPoints(GameObject itarget, Vector3[] points) {
		_onGetPathPoints(itarget, points);
	}
	
	public override void finishPathFinding() {
		_finishPathFinding();
	}
	
	public override Vector3 getTargetArrivePoint(SFUnit target) {
		return _getTargetArrivePoint(target);
	}
	
	public override void clean() {
		// The base reset runs first. Then the effect objects owned by the hero are destroyed,
		// along with every Drift child, which includes the popups added by addHeroExp.
		base.clean();
		if (effectMianShang != null) {
			NGUITools.Destroy(effectMianShang);
			effectMianShang = null;
		}
		Drift[] drifts = GetComponentsInChildren<Drift>();
		foreach (Drift drift in drifts) {
			NGUITools.Destroy(drift.gameObject);
		}
		if (swoon != null) {
			NGUITools.Destroy(swoon);
			swoon = null;
		}
	}
	
	public override void doAttack() {
		_doAttack(FBullet.Type.arrow);
		
	}
	
	
	/**
	 * do search target's action
	 */
	public override void doSearchTargert() {
		if (isDead) {
			return;
		}
		if(_target != null && !_target.isDead && !_target.isWall)
		{
			if(GLVar.currMode != GLVar.Mode.fight || GLVar.currMode != GLVar.Mode.playBack)
				return;
		}
		// A defending hero with no unit nearby goes idle and retries after AttackSpeed
		// milliseconds, so 1500 means a retry after 1.5 s. The first time a unit is found, the
		// hero's coordinate is sent once, guarded by isNotifyServer.
		if (isDefense) {
			SFUnit tmp = FPublic.getNearestUnit(this);
			if (tmp == null) {
				state = ESprite.State.IDLE;
				Invoke("doSearchTargert", mAttr.AttackSpeed / 1000f);
				return;
			}
			if (isNotifyServer == false) {
				isNotifyServer = true;
				FData.sendDefeneHeroCoordinate(this);
			}
		}
		
		// Pending patrol moves and retries are cancelled so that they cannot fire over the new
		// search.
		CancelInvoke("moveToTroopHousing");
		CancelInvoke("doSearchTargert");

		_doSearchTargert();
	}
	
	public void moveToTroopHousing() {
		if (isMovingToTroop) {
			return;
		}
		// isMovingToTroop blocks re-entry while a patrol move is already under way.
		isMovingToTroop = true;
		
		isCanJump = true;
		Vector3 tempPos = GLVar.town_Hall.getPatrolPoint(mAttr.hero.PatrolRadius);
		// The patrol point gets a random offset between -0.5 and 0.5 on x and z (NextInt(-100,
		// 100) / 200).
		float offX = Toolkit.NumEx.NextInt(-100, 100) / 200f;
		float offY = Toolkit.NumEx.NextInt(-100, 100) / 200f;
		tempPos += new Vector3(offX, 0, offY);
		
		float distance = 20f;
		
		// A ground hero paths with jumps and stops within 20 units. A flying hero is moved
		// straight through reposition and reports each step to OnMove.
		if (!mAttr.isFlying) {
			aiPath.OnArrive = OnArriveTarget;
			aiPath.endReachedDistance = distance;
			aiPath.SearchPathWithJump(tempPos);
		} else {
			UpdateRun(tempPos);
			
			isArriveTarget = false;
			reposition.repositionNow(tempPos, speed, distance, new CallbackWithParam(OnMove), new CallbackWithParam(OnArriveTarget), true, null);			
		}
	}
	
	/// <summary>
	/// Cancels every pending Invoke on this hero, then paths to the town hall door; callback runs
	/// when the hero arrives.
	/// </summary>
	public void goHome(AICallback callback) {
		CancelInvoke();
		Vector3 tempPos = GLVar.town_Hall.door.transform.position;
		aiPath.OnArrive = callback;
		aiPath.SearchPathWithJump(tempPos);
	}
	
	public override void onBeTarget(SFUnit unit) {
		_onBeTarget(unit);
	}
	
	public override void onDead() {
		// _onDead runs only in fight or playback mode. In every mode the stun effect is shown, the
		// life bar and damage-reduction effect are hidden, and pending invokes are cancelled.
		if(GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
			_onDead(true);
		
		if (swoon == null) {
			swoon = Utl.cloneRes("fight/EffectXuanYun");
			swoon.transform.parent = this.transform;
			swoon.transform.localPosition = new Vector3(0f, 55f, -5f);
			swoon.transform.localEulerAngles = Vector3.zero;
		} else {
			NGUITools.SetActive(swoon, true);
		}
		NGUITools.SetActive(ProgressBar_Life.gameObject, false);
		hideEffectMianShang();
		CancelInvoke();
	}
	
	public override void onHurt(SFUnit attacker, float hurt, bool isSpell = false) {
		// Damage from an SFHealer is scaled by the percent NumberValue of global record 128 when
		// that record exists; for example, 50 halves it.
		if (attacker is SFHealer) {
			Database.Global global = data.DGlobals.getById(128);
			if (global != null) {
				hurt *= global.NumberValue / 100f;
			}
		}
		// Reflection needs positive, non-spell damage from a known attacker. The reflected amount
		// is hurt × DamageBackAddition, so 200 × 0.3 = 60. It is sent with isSpell true, which
		// keeps two reflecting heroes from bouncing damage back and forth.
		if (DamageBackAddition > 0f && attacker != null && !isSpell && hurt > 0f) {
			if (attacker.isCharacter) {
				EffectHit.play(this, ((SFCharacter)attacker).role.transform.position, FBullet.Type.arrow);
			} else {
				EffectHit.play(this, attacker.transform.position, FBullet.Type.arrow);
			}
			attacker.onHurt(attacker, hurt * DamageBackAddition, true);
			attacker.onRelieve();
		}
		// The unit takes damage reduced by recoveryAddition, so 200 with 0.25 becomes 150.
		_onHurt(attacker, hurt * (1f - recoveryAddition));
		if (recoveryAddition > 0f) {
			if (effectMianShang == null) {
				effectMianShang = Utl.cloneRes("fight/EffectMianShang");
				effectMianShang.transform.parent = this.transform;
				effectMianShang.transform.localPosition = new Vector3(0f, 13f, 0f);
				effectMianShang.transform.localEulerAngles = Vector3.zero;
			} else {
				NGUITools.SetActive(effectMianShang, true);
			}
			
			// Each hit restarts the 2-second timer that hides the effect, so the effect stays
			// visible while hits keep coming.
			CancelInvoke("hideEffectMianShang");
			Invoke("hideEffectMianShang", 2f);
		}
		// HeroData.life loses the same reduced amount, truncated to int and clamped between 0 and
		// full hitpoints. Negative hurt, which suckBlood passes, raises life up to that cap.
		HeroData.life -= (int)(hurt * (1f - recoveryAddition));
		HeroData.life = HeroData.life < 0 ? 0 : HeroData.life;
		int max = UIDataUtil.getHeroFullHitpoints(HeroData);
		HeroData.life = HeroData.life > max ? max : HeroData.life;
		
		// A defending hero saves to the "to" record and an attacking hero to the "from" record.
		if (isDefense) {
			FData.setToHeroLife(HeroData);
		} else {
			FData.setFromHeroLife(HeroData);
		}
	}
	
	public void hideEffectMianShang() {
		if (effectMianShang != null) {
			NGUITools.SetActive(effectMianShang, false);
		}
	}

	public override void onNear() {
		_onNear();
	}

	public override void onRelieve() {
		_onRelieve();
	}

	public override void onSight() {
		_onSight();
	}

	public override void onTick() {
		_onTick();
	}
	
	/**
	 * play the sub action
	 */
	public void playSubSkill() {
		// An AttackCount of -1 marks a passive skill. The sub skill wins if it is passive,
		// otherwise the main skill is used if passive, otherwise all bonuses are zeroed. Percent
		// values become fractions, so 20 becomes 0.2.
		if (subSkill != null && subSkill.heroSkill.AttackCount == -1) {
			mAttr.DamageAddition = subSkill.heroSkill.DamageAddition / 100f;
			recoveryAddition = subSkill.heroSkill.recoveryAddition / 100f;
			mAttr.speedAddition = subSkill.heroSkill.speedAddition / 100f;
			mAttr.AttackSpeedAddition = subSkill.heroSkill.AttackSpeedAddition / 100f;
			DamageBackAddition = subSkill.heroSkill.DamageBackAddition / 100f;
			SuckBloodAddition = subSkill.heroSkill.SuckBloodAddition / 100f;
		} else {
			if (mainSkill != null && mainSkill.heroSkill.AttackCount == -1) {
				mAttr.DamageAddition = mainSkill.heroSkill.DamageAddition / 100f;
				recoveryAddition = mainSkill.heroSkill.recoveryAddition / 100f;
				mAttr.speedAddition = mainSkill.heroSkill.speedAddition / 100f;
				mAttr.AttackSpeedAddition = mainSkill.heroSkill.AttackSpeedAddition / 100f;
				DamageBackAddition = mainSkill.heroSkill.DamageBackAddition / 100f;
				SuckBloodAddition = mainSkill.heroSkill.SuckBloodAddition / 100f;
			} else {
				mAttr.DamageAddition = 0f;
				recoveryAddition = 0f;
				mAttr.speedAddition = 0f;
				mAttr.AttackSpeedAddition = 0f;
				DamageBackAddition = 0f;
				SuckBloodAddition = 0f;
			}
		}
		// Re-syncs the path follower's speed after the bonuses change.
		aiPath.speed = speed;
	}
	
	/**
	 * play the main action
	 */
	public void playMainSkill(StHeroSkill skillData, bool isFoce = false) {
		// Needs an active skill (AttackCount > 0) with uses left; with AttackCount 3 and useCount
		// 2, one use remains.
		if (skillData != null && skillData.heroSkill.AttackCount > 0 && skillData.heroSkill.AttackCount - skillData.useCount > 0) {
			// The skill fires once attackNum reaches ReleaseProbability, or at once when isFoce is
			// set. Forced casts skip the dead-target and range checks below.
			if (attackNum >= skillData.heroSkill.ReleaseProbability || isFoce) {
				currPlaySkill = skillData;
				skillTarget = FPublic.getNearestUnit(this);
				if (skillTarget == null) {
					return;
				}
				if (!isFoce) {
					// The range is AttackRange converted by GLVar.ratioOfDis, plus a margin of 30.
					if (skillTarget.isDead || !inAttackRange(this as SFUnit, skillTarget, skillData.heroSkill.AttackRange / GLVar.ratioOfDis + 30f)) {
						return;
					}
				}
				skillTargetPos = skillTarget.transform.position;
				// The scheduled normal attack is cancelled and skillAttack runs after the skill's
				// AttackSpeed in milliseconds.
				CancelInvoke("attackDirec");
				Invoke("skillAttack", skillData.heroSkill.AttackSpeed / 1000f);
			}
		}
	}
	
	public virtual void skillAttack() {
		// If the target died or no skill is set, the hero falls back to a normal attack. A dead
		// hero does nothing.
		if (skillTarget.isDead || currPlaySkill == null) {
			isSkillPlaying = false;
			attackDirec();
			return;
		}
		if (isDead) {
			return;
		}
		doSkillAttack();
	}
	
	public void doSkillAttack() {
		// useCount goes up by one but is capped at AttackCount. The skill's use is saved to FData
		// for the hero's side.
		currPlaySkill.useCount++;
		currPlaySkill.useCount = currPlaySkill.useCount > currPlaySkill.heroSkill.AttackCount ? currPlaySkill.heroSkill.AttackCount : currPlaySkill.useCount;
		attackDirec();
		isSkillPlaying = true;
		FPublic.playSound(currPlaySkill.heroSkill.AttackEffect);
		if (isDefense) {
			FData.setToHeroSkill(HeroData, currPlaySkill);
		} else {
			FData.setFromHeroSkill(HeroData, currPlaySkill);
		}
		attackNum = 0;
	}
	
	/**
	 * apply hurt by skill
	 */
	public void doSkillHurt() {
		if (currPlaySkill == null) {
			return;
		}
		if(skillTarget != null)
			skillTargetPos = skillTarget.transform.position;
		
		// The king gets a ground hit raised by 1 on y plus a screen shake. The archmage shows no
		// hit effect here, and every other hero shows a fire-arrow hit.
		if (isKing()) {
			EffectKingHit.play(skillTargetPos + new Vector3(0, 1, 0));
			SScreenShakes.play(null);
		} else if(!isArchmage()){
			if (skillTarget.isCharacter) {
				if(skillTarget != null)
					EffectHit.play(this, ((SFCharacter)skillTarget).role.transform.position, FBullet.Type.fireArrow);
				else
					EffectHit.play(this, skillTargetPos, FBullet.Type.fireArrow);
			} else {
				EffectHit.play(this, skillTargetPos, FBullet.Type.fireArrow);
			}
		}
		float totalDamage = currPlaySkill.heroSkill.Damage;
		// A positive DamageRadius hits every unit around the skill target with full Damage;
		// otherwise only the skill target is hit.
		if (currPlaySkill.heroSkill.DamageRadius > 0) {
			// DamageRadius is converted to map distance with GLVar.ratioOfDis.
			ArrayList @uList = FPublic.getUnitsInRadius(this, skillTarget, currPlaySkill.heroSkill.DamageRadius / GLVar.ratioOfDis);
			foreach (SFUnit @unit in uList) {
				totalDamage = currPlaySkill.heroSkill.Damage;
				@unit.onHurt(this, totalDamage);
				@unit.onRelieve();
			}
		} else {
			totalDamage = currPlaySkill.heroSkill.Damage;
			skillTarget.onHurt(this, totalDamage);
		}
	}
	
	/**
	 * add hero's experinece
	 */
	public void addHeroExp(int exp) {
		// Experience is capped at UpgradeExperience, and once the cap is reached later gains are
		// ignored, including the popup. For example, exp 90 with a cap of 100 and a gain of 30
		// gives 100.
		if (HeroData.exp >= HeroData.hero.UpgradeExperience) {
			return;
		}
		
		HeroData.exp += exp;
		if (HeroData.exp >= HeroData.hero.UpgradeExperience) {
			HeroData.exp = HeroData.hero.UpgradeExperience;
		}
		
		// The side is chosen with isOffense here: an attacking hero saves to the "from" record.
		if (isOffense) {
			FData.setFromHeroLife(HeroData);			
		} else {
			FData.setToHeroLife(HeroData);
		}
		
		// The popup is parented to the hero, and clean destroys any popup still attached.
		GameObject expDrift = Utl.cloneRes("ui/prefab/Drift");
		expDrift.transform.parent = transform;
		expDrift.transform.localPosition = Vector3.zero;
		expDrift.transform.localEulerAngles = Vector3.zero;
		expDrift.transform.localScale = Vector3.one;
		expDrift.GetComponent<Drift>().showDrift(Drift.Type.Exp, "exp +" + exp);
	}
	
	/**
	 * add skill's experinence
	 */
	public void addSkillExp(int exp) {
		// Each existing skill gains the full amount with no cap and is saved by side.
		if (mainSkill != null) {
			mainSkill.curExp += exp;
			if (isOffense) {
				FData.setFromHeroSkill(HeroData, mainSkill);
			} else {
				FData.setToHeroSkill(HeroData, mainSkill);
			}
		}
		if (subSkill != null) {
			subSkill.curExp += exp;
			if (isOffense) {
				FData.setFromHeroSkill(HeroData, subSkill);
			} else {
				FData.setToHeroSkill(HeroData, subSkill);
			}
		}
	}

	/**
	 * do hero's suck blood action
	 */
	public void suckBlood() {
		// Heals by calling onHurt with negative damage. Damage 100 with SuckBloodAddition 0.2
		// becomes onHurt(null, -20). The null attacker skips the healer and reflection checks, and
		// the heal is still scaled by (1 - recoveryAddition).
		if (SuckBloodAddition <= 0f) {
			return;
		}
		onHurt(null, -mAttr.Damage * SuckBloodAddition);
		// This shares the effectMianShang slot with onHurt, so whichever prefab is created first
		// is the one reactivated later.
		if (effectMianShang == null) {
			effectMianShang = Utl.cloneRes("fight/EffectChiXue");
			effectMianShang.transform.parent = this.transform;
			effectMianShang.transform.localPosition = new Vector3(0f, 0f, 1f);
			effectMianShang.transform.localEulerAngles = Vector3.zero;
		} else {
			NGUITools.SetActive(effectMianShang, true);
		}
		CancelInvoke("hideEffectMianShang");
		Invoke("hideEffectMianShang", 2f);
	}
}
