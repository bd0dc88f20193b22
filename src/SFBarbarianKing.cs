/*
 * A hero unit that loads its level stats, then on each attack tick either lands a pending skill
 * hit or makes a normal hit, counts it, may drain health and tries its main skill.
 */
using System;
using UnityEngine;

public class SFBarbarianKing : SFHero
{
	public SFBarbarianKing()
	{
	}

	public override void init(int lev, FOffense offense, FDefense defense)
	{
		this.attackNum = 0;
		this.mAttr = new SubCharacter
		{
			hero = data.DHeros.getByNameLvl("Barbarian King", lev)
		};
		this._init(lev, offense, defense);
	}

	public override void doAttack()
	{
		if (this.isDead)
		{
			return;
		}
		// With no living, reached target, the target is cleared and a new search starts, so this
		// tick deals no damage.
		if (this.target == null || this.target.isDead || !this.isArriveTarget)
		{
			this.target = null;
			this.doSearchTargert();
			return;
		}
		this.role.resetAttackType();
		if (this.isSkillPlaying)
		{
			this.isSkillPlaying = false;
			this.doSkillHurt();
			if (this.currPlaySkill != null)
			{
				FPublic.playSound(this.currPlaySkill.heroSkill.AttackEffect);
			}
			// When the main skill's hit lands, the sub skill starts at once, chaining the two.
			if (this.currPlaySkill == this.mainSkill)
			{
				this.playMainSkill(this.subSkill, true);
			}
			return;
		}
		FPublic.playSound(this.mAttr.AttackEffect);
		this._doTargetHurt(FBullet.Type.arrow);
		if (GLVar.currMode == GLVar.Mode.fight)
		{
			this.addSkillExp(1);
		}
		this.attackNum++;
		if ((double)this.SuckBloodAddition > 0.0)
		{
			this.suckBlood();
		}
		this.playMainSkill(this.mainSkill, false);
	}

	public override void skillAttack()
	{
		base.skillAttack();
	}
}
