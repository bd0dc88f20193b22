/*
 * Archmage hero: follows the same cycle as the Archer Queen, counting plain wizard projectiles
 * toward the main skill, spending the attack after isSkillPlaying is set on a skill hit, and
 * chaining the sub skill after the main one.
 */
using UnityEngine;
using Toolkit;
using System;


public class SFArchmage : SFHero
{
    public SFArchmage()
        : base()
    {
    }

    public override void init(int lev, FOffense offense, FDefense defense)
    {
        SubCharacter mAttr = new SubCharacter();
        mAttr.hero = data.DHeros.getByNameLvl("Archmage", lev);

        this.mAttr = mAttr;
        _init(lev,offense,defense);
    }

    public override void skillAttack()
    {
        base.skillAttack();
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

        _doAttack(FBullet.Type.wizard_projectile, 4f);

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

    private void skillAttackHurt()
    {
        if (isDead) return;

        // The ice effect is placed one unit above skillTargetPos.
        EffectIceRan.play(skillTargetPos + new Vector3(0, 1, 0));


        // Skill damage lands 0.3 s after the effect through a name-based Invoke, so doSkillHurt
        // must exist on this object; the isDead check above runs only before scheduling.
        Invoke("doSkillHurt", 0.3f);

        if (this.currPlaySkill != null)
        {
            FPublic.playSound(this.currPlaySkill.heroSkill.AttackEffect);
        }
    }


}
