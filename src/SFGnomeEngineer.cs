/*
 * Gnome Engineer hero built on SFHero. Its skill plays a pooled explosion clip at the hero's
 * position and watches that clip's frame events for the end, then returns the clip and applies
 * skill damage. Normal attacks damage the target, grant skill experience in fight mode and may
 * drain life. On death, any skill with uses left is fired and a running figure is spawned;
 * otherwise a pooled death animation replaces the hero.
 */
using System;
using UnityEngine;
using Toolkit;

public class SFGnomeEngineer : SFHero {

	MovieClipBehaviour explosionMovieClip;
	bool isLastFrame; //是否是最后一帧

	public override void init(int lev, FOffense offense, FDefense defense){
		SubCharacter subData = new SubCharacter();
		subData.hero = data.DHeros.getByNameLvl("Gnome Engineer", lev);
		mAttr = subData;

		_init(lev, offense, defense);
		role.init(mAttr.Name, lev, null, finishGridAn);
	}

	public override void skillAttack() {
		attackDirec();
		isSkillPlaying = true;
		FPublic.playSound(currPlaySkill . heroSkill . AttackEffect);
		EffectBalloon.play (this.transform.position);
		explosionMovieClip = SCfg.self.explosion2Pool.borrowObject();
		NGUITools.SetActive(explosionMovieClip.gameObject, true);
		explosionMovieClip.movieClip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, enterFarme);
		explosionMovieClip.transform.parent = STown.self.transform;
		explosionMovieClip.transform.position = this.transform.position;
		explosionMovieClip.gameObject.transform.localScale = Vector3.one;
		explosionMovieClip.gameObject.transform.localEulerAngles = Vector3.zero;
		explosionMovieClip.movieClip.gotoAndPlay(1);       
		
		SScreenShakes.play(null, false);
		FPublic.playSound(mAttr.DieEffect);
	}

	void enterFarme(pumpkin.events.CEvent e) {
		if (explosionMovieClip == null) {
			return;
		}
		// A looping clip does not stop on its last frame, so its end is detected when it wraps
		// back to frame 1 with isLastFrame set. A non-looping clip ends as soon as it reaches its
		// last frame.
		if (explosionMovieClip.movieClip.currentFrame == explosionMovieClip.movieClip.totalFrames) {//last frame
			if (explosionMovieClip.movieClip.looping) {
				isLastFrame = true;
			} else {
				finishGridAnCallback();						
			}				
		}
		// finishGridAnCallback clears explosionMovieClip, so it is checked again before its frames
		// are read.
		if(explosionMovieClip == null) {
			return;
		}
		if (explosionMovieClip.movieClip.currentFrame == 1 && isLastFrame) {
			isLastFrame = false;
			finishGridAnCallback();
		}
	}

	void finishGridAnCallback() {
		try {
			// Checking and then clearing the field makes the cleanup and skill damage run once per
			// explosion, even if more frame events arrive.
			if(explosionMovieClip != null) {
				NGUITools.SetActive(explosionMovieClip.gameObject, false);
				SCfg.self.explosion2Pool.returnObject(explosionMovieClip);
				explosionMovieClip = null;
				doSkillHurt();				
			}
		} catch(Exception ex) {
			Debug.LogError(ex);
		}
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
		
		role.resetAttackType();
		
		FPublic.playSound(mAttr.AttackEffect);
		
		_doTargetHurt(FBullet.Type.arrow);

		if(GLVar.currMode == GLVar.Mode.fight) {
			addSkillExp(1);
		}
		attackNum ++;
		
		//吸血
		if(SuckBloodAddition > 0) {
			suckBlood();
		}
	}

	public void finishGridAn () {
		base.finishGridAn();
		if(isDead) {
			NGUITools.SetActive(gameObject, false);
		}
	}

	public override void onDead(){
		if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack) {
			_onDead(true);
		}
		NGUITools.SetActive (ProgressBar_Life.gameObject, false);
		hideEffectMianShang();
		CancelInvoke();
		bool flag = false;
		// Each skill is checked on its own, so one or both may be played at death.
		if(checkCanPlaySkill(mainSkill)) {
			flag = true;
			playMainSkill(mainSkill, true); //播放最后一个技能
		}
		if(checkCanPlaySkill(subSkill)) {
			flag = true;
			playMainSkill(subSkill, true); //播放最后一个技能
		}
		if(flag) {
			role.play(currDirec, "Death", false);
			swoon = Utl.cloneRes("characters/gnomeEngineerRun");
			swoon.transform.parent = this.transform.parent;
			swoon.transform.position = this.transform.position;
			swoon.transform.localEulerAngles = Vector3.zero;
			swoon.GetComponent<SFGnomeEngineerRun>().play(null);
		} else {
			NGUITools.SetActive(gameObject, false);
			SFCharacterDie character = CharacterPool.borrowDie();
			character.transform.parent = battle.transform;
			character.transform.localScale = Vector3.one;
			character.transform.localEulerAngles = Vector3.zero;
			character.transform.position = role.transform.position;
			character.play();
			FPublic.playSound(mAttr.DieEffect);
		}
	}	

	/// <summary>
	/// Returns true only for a skill with a positive AttackCount and fewer uses than that. For
	/// example, AttackCount 3 and useCount 2 leave 1 use, so it returns true.
	/// </summary>
	private bool checkCanPlaySkill(StHeroSkill skillData) {
		if(skillData != null) {
			if(skillData.heroSkill.AttackCount > 0) {
				if((skillData.heroSkill.AttackCount - skillData.useCount) > 0) {
					return true;
				}
			}
		}
		return false;
	}
}
