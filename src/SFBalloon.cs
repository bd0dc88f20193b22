/*
 * Balloon unit: it does no path finding and instead flies straight at the nearest unit.
 * doSearchTargert schedules _doSearchTargert after waitTime; that picks a unit with
 * FPublic.getNearestUnit and calls finishPathFinding, which swaps targets and drives reposition
 * with a per-step depth update and an arrival callback. Once arrived, doAttack drops a pooled
 * cannonball bullet.
 */
using UnityEngine;
using Toolkit;
using System;


public class SFBalloon : SFCharacter
{
    public SFBalloon() : base()
	{
	}

    public override void init(int lev, FOffense offense, FDefense defense)
	{
        SubCharacter mAttr = new SubCharacter();

		mAttr.data = data.DCharacters.getByNameAndLvl("Balloon",lev);
		mAttr.pbFilePath = "characters/Balloon/role.pb";
        this.mAttr = mAttr;
        _init(lev,offense,defense);
	}

	public override void doSearchTargert()
    {
        // Deferred by waitTime through Invoke, so repeated calls within that window queue several
        // searches; each returns early while a living non-wall target is held.
        Invoke("_doSearchTargert", waitTime);
	}


    public void _doSearchTargert()
    {
        if (_target != null && !_target.isDead && !_target.isWall) return;
        tempTarget = null;
        state = ESprite.State.PATH_FINDING;

        // No path is requested: state reads PATH_FINDING only during this call and ends as ATTACK
        // through finishPathFinding, or IDLE when no unit is found.
        m_NearestUnit = FPublic.getNearestUnit(this);
        if (m_NearestUnit != null)
        {
            tempTarget = m_NearestUnit.gameObject;
            finishPathFinding();
            return;
        }
      

	    state = ESprite.State.IDLE;
	}

	public override void onGetPathPoints(GameObject target, Vector3[] points)
	{
        _onGetPathPoints(target, points);
	}

    public override void finishPathFinding()
    {
        if (tempTarget != null)
        {
            state = ESprite.State.ATTACK;

            // The previous target gets onRelieve before its reference is overwritten.
            if (this.target != null)
            {
                this.target.onRelieve();
            }
            this.target = tempTarget.GetComponent<SFUnit>();
            Vector3 target_pos = getTargetArrivePoint(target);
            UpdateRun(target_pos);
            // onMoveToTarget re-sorts depth on each step of the flight; finishMoveToTarget clears
            // isMoveNow, sorts once more and reports arrival through OnArriveTarget.
            reposition.repositionNow(target_pos, this.speed, arriveDistance, new CallbackWithParam(onMoveToTarget), new CallbackWithParam(finishMoveToTarget), true);
        }
    }

    void onMoveToTarget(object obj)
    {
        this.setDepth();
    }
    void finishMoveToTarget(object obj)
    {
        this.reposition.isMoveNow = false;
        this.setDepth();
        OnArriveTarget(null);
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

        // The bullet is borrowed from the shared pool on SCfg.self, and onFinishAttack is the
        // callback handed to it.
        FBullet t = SCfg.self.bulletPool.borrowObject();
        // Two random values from NumEx.NextInt(-10, 10) are passed as the Vector2 offset of the
        // drop, and the bullet starts from the model's local position.
        float tmp = Toolkit.NumEx.NextInt(-10, 10);
        float z = Toolkit.NumEx.NextInt(-10, 10);
        Vector3 pos = this.role.transform.localPosition;

        t.fire(FBullet.Type.Cannonball, this, _target, 0f, false, new CallbackWithParam(onFinishAttack), pos, new Vector2(tmp, z), 0.5f);

        FPublic.playSound(mAttr.AttackEffect);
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
