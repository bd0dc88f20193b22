/*
 * Archer Queen hero: loads hero stats by level, then alternates plain arrow shots with skill
 * shots. Each plain shot adds to attackNum and asks playMainSkill whether the main skill should
 * start; once isSkillPlaying is set, the next doAttack spends that attack on a fire-arrow skill
 * hit instead of an ordinary shot.
 */
using System;
using UnityEngine;
using Toolkit;

using data;


public class SFArcherQueen : SFHero
{
    public SFArcherQueen()
        : base()
    {
    }


    public override void init(int lev, FOffense offense, FDefense defense)
    {
        SubCharacter mAttr = new SubCharacter();
        mAttr.hero=DHeros.getByNameLvl("Archer Queen",lev);

        this.mAttr = mAttr;

        _init(lev, offense, defense);
    }

    public override void doAttack()
    {
        if (isDead) return;

        if (target == null || target.isDead || !isArriveTarget)
        {
            target = null;
            doSearchTargert();
            return;
        }

        role.resetAttackType();

        // A pending skill replaces this shot: the flag is cleared first so the following attack is
        // a normal one, and finishing the main skill chains straight into the sub skill.
        if (isSkillPlaying)
        {
            isSkillPlaying = false;
            this.skillAttackHurt();

            if (this.currPlaySkill == this.mainSkill)
            {
                this.playMainSkill(this.subSkill, true);
            }
            return;
        }

        _doAttack(FBullet.Type.arrow, 4f);


        // Skill experience is earned only in fight mode, one point per normal shot.
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            addSkillExp(1);
        }
        if (this.SuckBloodAddition > 0f) //吸血技能
        {
            this.suckBlood();
        }

        attackNum++;
        playMainSkill(mainSkill, false);
    }

    public override void skillAttack()
    {
        base.skillAttack();
    }

    private void skillAttackHurt()
    {
        if (isDead) return;

        _doAttack(FBullet.Type.fireArrow, 4f);

        if (this.currPlaySkill != null)
        {
            FPublic.playSound(this.currPlaySkill.heroSkill.AttackEffect);
        }
    }

    /// <summary>
    /// Not an override: only calls made through an SFArcherQueen reference reach this routing of
    /// fire arrows to doSkillHurt; every other bullet type goes to the base damage.
    /// </summary>
    public void _doTargetHurt(FBullet.Type btype = FBullet.Type.arrow)
    {
        if (btype == FBullet.Type.fireArrow)
        {
            doSkillHurt();
        }
        else
        {
            base._doTargetHurt(btype);
        }
    }
}
