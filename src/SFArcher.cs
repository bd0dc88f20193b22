/*
 * Archer unit: init loads the level's character data and model path into a SubCharacter, then the
 * overrides forward to the shared SFCharacter helpers. An attack fires an arrow bullet only once
 * the unit has arrived at a live target; otherwise the target is dropped and a new search starts.
 */
using UnityEngine;
using Toolkit;
using System;


public class SFArcher : SFCharacter
{
	private SFCharacter super;

	public SFArcher() : base()
	{
	}

	public void Start()
	{
		// Start here hides rather than overrides, so calling it through the SFCharacter-typed
		// super field runs the base Start instead of recursing into this one.
		super = this;
		super.Start();
	}

	public override void init(int lev, FOffense offense, FDefense defense)
	{
        SubCharacter mAttr = new SubCharacter();

		mAttr.data = data.DCharacters.getByNameAndLvl("Archer",lev);
		mAttr.pbFilePath = "characters/Archer/role.pb";

        this.mAttr = mAttr;
        _init(lev,offense,defense);

	}

	public override void doSearchTargert()
	{
        // A living target that is not a wall is kept; a dead or wall target never stops a fresh
        // search.
        if (_target != null && !_target.isDead && !_target.isWall) return;
        _doSearchTargert();
	}


    public void _doSearchTargert()
    {
        base._doSearchTargert();
    }

    public override void onGetPathPoints(GameObject target, Vector3[] points)
	{
        _onGetPathPoints(target, points);
	}

	public override void finishPathFinding()
	{
        _finishPathFinding();
    }

    public override void doAttack()
    {
        if (isDead) return;

        // Without a live target, or before arrival, the target is cleared and a new search starts
        // instead of firing.
        if (target == null || target.isDead || !isArriveTarget)
        {
            target = null;
            doSearchTargert();
            return;
        }

        role.resetAttackType();

        _doAttack(FBullet.Type.arrow, 4f);
    }

    public override void onDead()
    {
        _onDead(true);
    }

    public override void onHurt(SFUnit attacker, float hurt, bool isSpell=false)
    {
        _onHurt(attacker, hurt);
    }

    public override void onNear()
    {
        _onNear();
    }

    public override void onSight()
    {
        _onSight();
    }



    public override void onTick()
    {
        _onTick();
    }

    public override void onBeTarget(SFUnit unit)
    {
        _onBeTarget(unit);
    }

    public override Vector3 getTargetArrivePoint(SFUnit target)
    {
        return _getTargetArrivePoint(target);
    }

    public override void onRelieve()
    {
        _onRelieve();
    }
}
