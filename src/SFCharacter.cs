/*
 * An abstract Unity base class for battle characters that runs each unit through four states:
 * IDLE, PATH_FINDING, ATTACK and TRAINING. The `state` setter does the bookkeeping for each
 * change. A target search (__doSearchTargert) picks a unit, and a reachability check
 * (_finishPathFinding and the canReach callbacks) decides how to move toward it. During the walk,
 * OnMove keeps checking range. OnArriveTarget starts attackDirec, which reschedules itself with
 * Invoke and applies damage either directly or through pooled bullets. Characters share attacker
 * counts per id in SCfg.self.battle and a static A* rescan flag. _init (which Start calls if
 * nothing else has) must run before movement, and clean resets the unit for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色父类
/// </summary>
public abstract class SFCharacter : SFUnit
{
    /// <summary>
    /// Depth-sorted alongside the body in setDepth; hidden while flying out and shown again when
    /// the flyout finishes.
    /// </summary>
    public SShadow shadow;			// 投影
    /// <summary>
    /// Shown with the clan icon when unionID is zero or more, and hidden for negative ids.
    /// </summary>
    public UISprite Sprite_union;  // 联盟图标
    private int _unionID;          // 联盟ID
    public ERole role;				// 角色
    /// <summary>
    /// setRandom fills randomX and randomY, each in -19..19. They serve as this unit's path offset,
    /// bullet aim offset, cannonBurst displacement and flyout drift.
    /// </summary>
    public int randomX = 0;
    public int randomY = 0;
    /// <summary>
    /// Cached by the aiPath getter on first access.
    /// </summary>
    public SAIPath _aiPath;
    /// <summary>
    /// Shown when hurt, hidden at init and hidden one second after the unit stops being a target.
    /// </summary>
    public UISlider ProgressBar_Life;
    /// <summary>
    /// Filled lazily by the home getter when nothing has been assigned.
    /// </summary>
    private SFUnit _home;          // 部落（自己的所在小屋）
    private Reposition _reposition;
    /// <summary>
    /// 状态
    /// </summary>
    #region stage
    public ESprite.State _state = ESprite.State.ATTACK;
    #endregion

    /// <summary>
    /// 移动方向
    /// </summary>
    [HideInInspector]
    public Utl.Direction currDirec = Utl.Direction.stay;

    /// <summary>
    /// 初始化完成的标志
    /// </summary>
    [HideInInspector]
    public bool isFinishInit = false;
    /// <summary>
    /// 是否跳过障碍
    /// </summary>
    [HideInInspector]
    public bool isCanJump = false;
    /// <summary>
    /// 是否飞行
    /// </summary>
    public bool isCanFly = false;

    //即将到达目标
    [HideInInspector]
    public bool isArriveTarget = false;

    /// <summary>
    /// Set once this unit picks its own target during a search, so nearby units can follow it.
    /// Cleared on arrival.
    /// </summary>
    [HideInInspector]
    public bool isLeader = false;					// 路线导航员的标志
    /// <summary>
    /// The nearby unit, found during a search, whose target and path this unit copies.
    /// </summary>
    public SFCharacter leader = null;				// 路线导航员

    /// <summary>
    /// Writing the id also refreshes the clan icon, provided Sprite_union exists.
    /// </summary>
    public int unionID
    {
        get
        {
            return _unionID;
        }
        set
        {
            _unionID = value;
            if (Sprite_union != null)
            {
                if (_unionID >= 0)
                {
                    string iconValue = UIOwnerAC.getClanIconImgStr(_unionID);
                    Sprite_union.spriteName = iconValue;
                    NGUITools.SetActive(Sprite_union.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(Sprite_union.gameObject, false);
                }
            }
        }
    }
    /// <summary>
    /// 角色数据结构
    /// </summary>
    public SubCharacter _mAttr;                 // 属性

    /// <summary>
    /// A fraction, not a percent (setBoost divides by 100). For example, 0.2 cuts the attack period
    /// to 80% and raises speed to 120%.
    /// </summary>
    private float speedBoost = 0;
    /// <summary>
    /// A damage multiplier used in the single-target branch of _doTargetHurt. A value of 1 means
    /// unchanged damage.
    /// </summary>
    private float hurtBoost = 1f;


    private GameObject preFailedMoveTarget = null;
    /// <summary>
    /// In milliseconds, from ToFileTime()/10000. OnMove rechecks range only after this time, so at
    /// most every 0.5 s.
    /// </summary>
    private long nextGetNearestObjTime = 0;
    private long currTime = 0;
    /// <summary>
    /// In raw file-time ticks (100 ns each), with no division. attackDirec divides by 10,000,000 to
    /// get seconds.
    /// </summary>
    private long nextAttackTime = 0;
    /// <summary>
    /// The stopping distance handed to aiPath and reposition. It is derived from attack range in
    /// _init.
    /// </summary>
    public float arriveDistance = 10;
    [HideInInspector]
    public Utl.Direction preDirec = Utl.Direction.none;
    /// <summary>
    /// True from the start of an attack animation until finishGridAn. attackDirec returns early
    /// while it is set.
    /// </summary>
    public bool isDoAttacking = false;


    /// <summary>
    /// Each read draws a new random value from NextInt(1, 10) and divides it by 30.
    /// </summary>
    public float waitTime { get { return Toolkit.NumEx.NextInt(1, 10) / 30f; } }
    /// <summary>
    /// The candidate unit object chosen by a search and consumed by _finishPathFinding. Null means
    /// no in-range pick was made.
    /// </summary>
    public GameObject tempTarget;
    public int indexScan = 0;
    public float mPathLen = 0;
    [HideInInspector]
    public bool isGetAttackWall = false;

    /// <summary>
    /// The unit the last search settled on. canReachTarget and cannotReachTarget act on it once the
    /// reachability check completes.
    /// </summary>
    public SFUnit m_NearestUnit;
    public SFUnit m_currNearestUnit;
    /// <summary>
    /// Capped at 3 by getNearstPath.
    /// </summary>
    private int pathFindingAllTimes = 0;
    private bool isGetNearstPath = false;

    public bool isMovingToTroop = false;  // 是否正在回兵营

    private bool isJumping = false;        // 是否正在跳
    private float flyDelta = 0;

    /// <summary>
    /// Static, so all characters share it. It allows one full A* rescan per 3 s across every unit.
    /// clean also resets it.
    /// </summary>
    public static bool isAstarScan = false;

    private bool isDoingJumpMagic = false;
    /// <summary>
    /// Search results from FPublic.getUnitsInScan. Entry 0 is treated as the nearest unit.
    /// </summary>
    public ArrayList unitsInScan = new ArrayList();
    #region attibuts


    public SAIPath aiPath
    {
        get
        {
            if (_aiPath == null)
            {
                _aiPath = this.GetComponent<SAIPath>();
            }
            return _aiPath;
        }
    }

    /// <summary>
    /// With no home assigned, this takes the housing that getMinTroopHousings returns, casts it to
    /// STroop_Housing, and adds this unit's HousingSpace to that housing's nowNum once. Assigning
    /// home through the setter leaves the counts untouched.
    /// </summary>
    public SFUnit home
    {
        get
        {
            if (_home == null)
            {
                _home = STown.getMinTroopHousings();
                ((STroop_Housing)_home).nowNum += mAttr.HousingSpace;
            }
            return _home;
        }
        set
        {
            _home = value;
        }
    }


    public Reposition reposition
    {
        get
        {
            if (_reposition == null)
            {
                _reposition = this.GetComponent<Reposition>();
            }
            return _reposition;
        }
    }

    /// <summary>
    /// Side effects run before the new value is stored, so the checks below compare the old _state
    /// with the incoming value. Every assignment cancels the pending checkAStarState watchdog.
    /// </summary>
    public ESprite.State state
    {
        get
        {
            return _state;
        }

        set
        {
            if (_state == ESprite.State.ATTACK && value != ESprite.State.ATTACK)
            {
                // Leaving ATTACK removes this unit from the shared per-id attacker count, floored
                // at zero. For example, a count of 3 becomes 2, and a missing entry becomes 0.
                int num = SCfg.self.battle.attackersCount[id] == null ? 0 : (int)SCfg.self.battle.attackersCount[id] - 1;
                num = num < 0 ? 0 : num;
                SCfg.self.battle.attackersCount[id] = num;//死亡后减去
                attackerIndex = 0;
            }

            if (value == ESprite.State.IDLE || value == ESprite.State.PATH_FINDING)
            {
                // Entering IDLE or PATH_FINDING shows the idle pose, clears arrival and records
                // the current position as prePos.
                idleDirec();
                isArriveTarget = false;
                prePos = transform.localPosition;
            }

            // Only a change into TRAINING schedules the walk home (after 0 to 2 s, per NextInt).
            // Repeated TRAINING assignments do not restart it.
            if (value == ESprite.State.TRAINING && _state != ESprite.State.TRAINING)
            {
                currDirec = Utl.Direction.stay;
                if (!IsInvoking("moveToTroopHousing"))
                {
                    Invoke("moveToTroopHousing", Toolkit.NumEx.NextInt(0, 2));
                }
            }

            if (value != ESprite.State.TRAINING)
            {
                // Any state other than TRAINING stops a reposition move in progress and drops a
                // scheduled walk home.
                reposition.isMoveNow = false;
                CancelInvoke("moveToTroopHousing");
            }
            CancelInvoke("checkAStarState");

            _state = value;
        }
    }

    /// <summary>
    /// Unlike assigning the inherited `target` field directly, this setter releases the old target
    /// (onRelieve), registers with the new one (onBeTarget) and starts moving. Flying units move in
    /// a straight line through reposition. Jumping units use a jump-aware path search. Others use
    /// normal path finding. Assigning null stops path finding.
    /// </summary>
    public SFUnit _target
    {
        get
        {
            return target;
        }

        set
        {
            if (target != null)
            {
                target.onRelieve();
            }
            target = value;
            isArriveTarget = false;
            reposition.isMoveNow = false;
            if (value != null)
            {
                // Delays OnMove's first range recheck by half a second after a new target is set.
                nextGetNearestObjTime = DateTime.Now.AddSeconds(0.5).ToFileTime()/10000;
                target.onBeTarget(this);
                isArriveTarget = false;
                if (isCanFly)
                {
                    reposition.repositionNow(getTargetArrivePoint(value), speed, arriveDistance, OnMove, OnArriveTarget,true);
                }
                else if (isCanJump)
                {
                    aiPath.SearchPathWithJump(getTargetArrivePoint(value));
                    MoveNow();
                }
                else
                {
                    startPathFinding(getTargetArrivePoint(value));
                    MoveNow();
                }

            }
            else
            {
                stopPathFinding();
            }

        }
    }

    /// <summary>
    /// Assigning attributes copies hitpoints, id and level into the unit. Assigning null zeroes the
    /// hitpoints.
    /// </summary>
    public SubCharacter mAttr
    {
        get
        {
            return _mAttr;
        }
        set
        {
            _mAttr = value;
            if (_mAttr != null)
            {
                currHitpoints = _mAttr.Hitpoints;
                id = _mAttr.id;
                lvl = _mAttr.lev;
            }
            else
            {
                currHitpoints = 0;
            }
        }

    }
    #endregion


    #region abtype
    public bool isBarbarian()
    {
        return (this is SFBarbarian);
    }

    public bool isArcher()
    {
        return (this is SFArcher);
    }

    public bool isGoblin()
    {
        return (this is SFGoblin);
    }

    public bool isGiant()
    {
        return (this is SFGiant);
    }

    public bool isWallBreaker()
    {
        return (this is SFWallBreaker);
    }

    public bool isBalloon()
    {
        return (this is SFBalloon);
    }

    public bool isWizard()
    {
        return (this is SFWizard);
    }

    public bool isHealer()
    {
        return (this is SFHealer);
    }

    public bool isDragon()
    {
        return (this is SFDragon);
    }

    public bool isPekka()
    {
        return (this is SFPekka);
    }

    public bool isWorker()
    {
        return (this is SFWorker);
    }

    public bool isVillager()
    {
        return (this is SFVillager);
    }
    #endregion
    /// <summary>
    /// Subclasses implement these. The shared logic here calls getTargetArrivePoint to turn a
    /// target into a destination.
    /// </summary>
    public abstract void init(int lev, FOffense offense, FDefense defense);
    public abstract void onGetPathPoints(GameObject itarget, Vector3[] points);
    public abstract void finishPathFinding();
    public abstract Vector3 getTargetArrivePoint(SFUnit target);


    public Vector3 prePos = Vector3.zero;
    /// <summary>
    /// 随机
    /// </summary>
    /// <param name="times"></param>
    public void setRandom(int times)
    {
        // Uses the last two characters of times formatted to length 5 as a number from 0 to 99.
        // For example, 37 gives 37/5 = 7; 37 is odd, so randomX = -7, and 37 % 3 ≠ 0, so randomY =
        // -7. 42 gives 8 and 8.
        string arr = Toolkit.NumEx.nStrForLen(times, 5);
        string str = arr.Substring(arr.Length - 2, 2);
        int num = Toolkit.NumEx.stringToInt(str);
        randomX = num / 5 * (num % 2 == 0 ? 1 : -1);
        randomY = num / 5 * (num % 3 == 0 ? 1 : -1);
        // Only ground units apply the offset to their path, because flying units move through
        // reposition.
        if (mAttr != null && !mAttr.isFlying)
        {
            aiPath.mOffset = new Vector3(randomX, 0, randomY);
        }
    }
    public void _init(int lev, FOffense offense, FDefense defense)
    {
        // clean leaves isDead true, so it must run before isDead is reset.
        clean();
        isDead = false;
        this.offense = offense;
        this.defense = defense;
        this.lvl = lev;
        this.battle = SCfg.self.battle;

        // Entering IDLE first, then clearing the target, stops any path finding left over from
        // before.
        state = ESprite.State.IDLE;

        _target = null;
        // Units created with a defense side can jump over walls. Attackers cannot.
        if (defense != null)
        {
            isCanJump = true;
            aiPath.canJump = true;
        }
        else
        {
            isCanJump = false;
            aiPath.canJump = false;
        }
        // Only ground units register the OnMove and OnArriveTarget callbacks with aiPath.
        if (!mAttr.isFlying)
        {
            aiPath.init(null, OnMove, OnArriveTarget);
        }
        setLifeBar(currHitpoints / mAttr.Hitpoints);
        // The life bar stays hidden until the first hit.
        ProgressBar_Life.gameObject.SetActive(false);
        preDirec = Utl.Direction.none;
        currDirec = Utl.Direction.stay;


        role.init(mAttr.Name, lev, null, finishGridAn);

        // Converts attack range into a stop distance one unit short of it. For example, a scaled
        // range of 20 gives 19, which is then capped at 15 for ground units; flying units keep 19.
        arriveDistance = mAttr.AttackRange / GLVar.ratioOfDis - 1;
        if (!mAttr.isFlying)
        {
            arriveDistance = arriveDistance > 15 ? 15 : arriveDistance;
        }
        aiPath.endReachedDistance = arriveDistance;
        aiPath.speed = speed;

        if (GLVar.town_Hall != null)
        {
            Vector2 posFrom = new Vector2(transform.position.x, transform.position.z);
            Vector2 posTo = new Vector2(GLVar.town_Hall.transform.position.x, GLVar.town_Hall.transform.position.z);
            // Faces the town hall before the idle pose is drawn.
            currDirec = Utl.getMoveDirection2(posFrom, posTo);
        }
        idleDirec();
        setDepth();

        // In fight or playback mode the unit starts hunting at once. In other modes it goes into
        // TRAINING and walks to its housing.
        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
        {
            doSearchTargert();	//查找最近单位
        }
        else
        {
            state = ESprite.State.TRAINING;
        }

        isFinishInit = true;
        // Matches the battle's pause state so a unit spawned during a pause does not move.
        if (SCfg.self.battle.isPause)
        {
            pause();
        }
        else
        {
            regain();
        }
    }


    /// <summary>
    /// Runs the nearest-unit handler on the next Invoke tick, but only while a nearest-path search
    /// is in progress.
    /// </summary>
    private void onComplitPath(object p)
    {
        if (state == ESprite.State.PATH_FINDING && isGetNearstPath)
        {
            Invoke("onGetNearstUnit", 0);
        }
    }

    /// <summary>
    /// Fallback for units that were never initialized explicitly. The level becomes at least 1, and
    /// with no offense or defense the unit cannot jump.
    /// </summary>
    public void Start()
    {
        if (!isFinishInit)
        {
            isFinishInit = true;
            _init(lvl <= 0 ? 1 : lvl, null, null);
        }
    }

    /// <summary>
    /// 设置血条长度
    /// </summary>
    public void setLifeBar(float v)
    {
        ProgressBar_Life.sliderValue = v;
    }

    /// <summary>
    /// 用来回调完成动作，以后可用来加音效
    /// </summary>
    public void finishGridAn()
    {
        // The animation-complete callback registered in _init. It ends the current swing. Ground
        // units deal damage here, at the end of the animation; flying units already dealt it in
        // attackDirec. attackDirec is then called to continue or reschedule the loop.
        if (state == ESprite.State.ATTACK && isDoAttacking)
        {
            isDoAttacking = false;
            if (!(this is SFWorker) && mAttr != null && !mAttr.isFlying)
            {
                idleDirec();
            }
            if (mAttr == null || (mAttr != null && !mAttr.isFlying))
            {
                doAttack();
            }
            attackDirec();
            return;
        }
    }

    /// <summary>
    /// Called by aiPath and reposition on arrival, and directly when a target is already in range.
    /// Exceptions are reported through TaklingData rather than rethrown.
    /// </summary>
    public void OnArriveTarget(object obj)
    {
        try
        {
            isArriveTarget = true;			// 标记认为到达
            isLeader = false;

            stopPathFinding();				// 结束A星寻路
            reposition.clean();

            setDepth();				// 设置层次

            if (this.state == ESprite.State.ATTACK)
            {
                // Registers this unit as one more attacker of its id. For example, with 2 already
                // counted, attackerIndex becomes 3.
                int attackApplyers = SCfg.self.battle.attackersCount[this.id] == null ? 0 : (int)SCfg.self.battle.attackersCount[this.id];
                attackerIndex = attackApplyers + 1;
                SCfg.self.battle.attackersCount[this.id] = attackerIndex;
                attackDirec();						// 到达单位后进行攻击
            }
            else if (this.state == ESprite.State.PATH_FINDING)
            {
                doSearchTargert();
            }
            else if (this.state == ESprite.State.TRAINING)
            {
                finishMovetoTroop(obj);
            }

            // Puts the body sprite back at its normal offset in case it was raised for a jump.
            role.transform.localPosition = role.m_pos;
        }
        catch (Exception e)
        {
            TaklingData.self.OnError(e.ToString());
        }
    }

    /// <summary>
    /// 不需要寻路直接走
    /// </summary>
    public void MoveNow()
    {
        // Lets aiPath follow its current path and resets the facing, so the next UpdateRun picks a
        // fresh direction.
        aiPath.canMove = true;
        currDirec = Utl.Direction.stay;
    }
    public void startPathFinding(Vector3 targetPos)
    {
        aiPath.startPathFinding(targetPos);
    }

    public void stopPathFinding()
    {
        aiPath.stopPathFinding();
    }

    public void getPathPoints(SFUnit itarget)
    {
    }

    private void OnPathRequestSucceeded(object obj)
    {
    }

    private void OnPathRequestFailed()
    {
    }

    /// <summary>
    /// Called on each movement step by aiPath or reposition. Dead units only update depth and stop
    /// repositioning.
    /// </summary>
    public void OnMove(object obj)
    {
        if (isDead)
        {
            setDepth();
            reposition.isMoveNow = false;
            return;
        }
        isArriveTarget = false;

        if (isCanJump)
        {
            onMoveToBuilding(obj);
        }
        else
        {
            UpdateRun();
        }

        setDepth();

        // The rest runs only while attacking. A dead or missing target triggers a new search;
        // otherwise range is rechecked at most every 0.5 s.
        if (this.state == ESprite.State.ATTACK)
        {
            if (target == null || target.isDead)
            {
                stopPathFinding();
                reposition.clean();
                doSearchTargert();      // 搜索新的单位
            }
            else if ((DateTime.Now.ToFileTime()/10000 - nextGetNearestObjTime) > 0)
            {
                nextGetNearestObjTime = DateTime.Now.AddSeconds(0.5).ToFileTime() / 10000;
                if (mAttr != null)
                {
                    if (inAttackRange(target))
                    {
                        OnArriveTarget(null);	//到达攻击目标
                    }
                    else
                    {
                        m_currNearestUnit = FPublic.getNearestUnit(this);
                        // Switches targets only when the nearest unit is within range plus a
                        // tolerance: 15 if that unit is already the target, otherwise 5. For
                        // example, at scaled range 20 a different unit must be within 25.
                        float diff = 5;
                        if (m_currNearestUnit == _target)
                        {
                            diff = 15;
                        }
                        if (inAttackRange(getTargetArrivePoint(m_currNearestUnit), diff))
                        {
                            _target = m_currNearestUnit;
                            OnArriveTarget(null);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化方向动作
    /// </summary>
    public void idleDirec()
    {
        // Plays the idle animation facing currDirec. It does nothing when there is no role.
        if (this.role != null)
        {

            role.idle(currDirec);
            return;
        }
    }

    /// <summary>
    /// Plays the jump animation only when the direction toward toPos changes. Without a role, the
    /// direction becomes none.
    /// </summary>
    public void jumpDirec(Vector3 toPos)
    {
        Vector2 posFrom = new Vector2(transform.position.x, transform.position.z);
        Vector2 posTo = new Vector2(toPos.x, toPos.z);
        Utl.Direction newDirec = Utl.Direction.none;
        if (role != null)
        {
            newDirec = Utl.getMoveDirection2(posFrom, posTo);
        }
        if (currDirec != newDirec)
        {
            currDirec = newDirec;
            if (role != null)
            {
                role.jump(currDirec);
            }
        }
    }

    /// <summary>
    /// 攻击动作
    /// </summary>
    public void attackDirec()
    {
        // A self-rescheduling attack loop driven by Invoke. Workers skip the validity checks
        // below.
        try
        {
            if (!(this is SFWorker))
            {
                // In the normal (home) and visit modes, or when not in position to attack, this clears
                // arrival and stops the repeating attack loop.
                if (isDead || state != ESprite.State.ATTACK || isArriveTarget == false || GLVar.currMode == GLVar.Mode.normal || GLVar.currMode == GLVar.Mode.visit)
                {
                    isArriveTarget = false;
                    CancelInvoke("attackDirec");
                    return;
                }

                // Allows 40 units beyond attack range before giving up on the target and searching
                // again.
                if (target == null || target.isDead || (mAttr != null && !inAttackRange(getTargetArrivePoint(target), 40)))
                {
                    CancelInvoke("attackDirec");
                    _target = null;
                    doSearchTargert();		//查找最近单位
                    return;
                }

            }

            if (isDoAttacking)
            {
                return;	 //一秒多次调用
            }

            // The attack interval in milliseconds, shortened by speedBoost. For example,
            // AttackSpeed 1000 with speedBoost 0.2 gives 800 ms.
            float period = 0;
            if (mAttr != null)
            {
                period = mAttr.AttackSpeed * (1 - speedBoost);
            }

            // While the cooldown is running, the unit idles and retries when it ends. For example,
            // 3,000,000 remaining ticks means a 0.3 s wait.
            if (nextAttackTime - DateTime.Now.ToFileTime() > 0)
            {
                CancelInvoke("attackDirec");
                idleDirec();
                Invoke("attackDirec", (nextAttackTime - DateTime.Now.ToFileTime()) / 10000000f);
                return;
            }


            // This uses local x/y, whereas the movement code uses world x/z.
            Vector2 posFrom = new Vector2(transform.localPosition.x, transform.localPosition.y);
            Vector2 posTo = new Vector2(_target.transform.localPosition.x, _target.transform.localPosition.y);
            if (role != null)
            {
                currDirec = Utl.getMoveDirection2(posFrom, posTo);

                // Flying units deal damage as the animation starts. Ground units deal it from
                // finishGridAn when the animation ends.
                if (mAttr != null && mAttr.isFlying)
                {
                    doAttack();
                    role.attack(currDirec, mAttr.AttackSpeedAddition, true);
                }
                else if (this is SFWorker)
                {
                    role.attack(currDirec, 0, false);
                }
                else if (isGnomeEngineer())
                {
                    role.attack(currDirec, mAttr.AttackSpeedAddition, true);
                }
                else if (mAttr != null)
                {
                    role.attack(currDirec, mAttr.AttackSpeedAddition);
                }
                else
                {
                    role.attack(currDirec);
                }

                isDoAttacking = true;
            }

            if (mAttr != null && target != null && !target.isDead)
            {
                // Stores the next allowed attack time in ticks and schedules the next call,
                // converting period from milliseconds to seconds.
                nextAttackTime = DateTime.Now.AddMilliseconds(period).ToFileTime();
                CancelInvoke("attackDirec");
                Invoke("attackDirec", period / 1000);
            }
        }
        catch (Exception e)
        {
            TaklingData.self.OnError(e.ToString());
        }
    }
    /// <summary>
    /// 移动到具体的某点
    /// </summary>
    public void UpdateRun(Vector3 toPos)
    {
        // Plays the run animation only when the direction toward toPos changes. Role-less units
        // use getMoveDirection instead of getMoveDirection2.
        Vector2 posFrom = new Vector2(transform.position.x, transform.position.z);
        Vector2 posTo = new Vector2(toPos.x, toPos.z);
        Utl.Direction newDirec;
        if (role != null)
        {
            newDirec = Utl.getMoveDirection2(posFrom, posTo);
        }
        else
        {
            newDirec = Utl.getMoveDirection(posFrom, posTo);
        }
        if (currDirec != newDirec)
        {
            currDirec = newDirec;
            if (role != null && mAttr != null)
            {
                role.run(currDirec, mAttr.AttackSpeedAddition);
            }
        }
    }

    /// <summary>
    /// 移动到单位的动作
    /// </summary>
    public void UpdateRun()
    {
        // Runs from the feet toward the path seek point while moving, otherwise toward the target.
        // With neither, it runs toward the origin.
        Vector2 posFrom = new Vector2(aiPath.GetFeetPosition().x, aiPath.GetFeetPosition().z);
        Vector2 posTo = Vector2.zero;
        if (aiPath.canMove)
        {
            posTo = new Vector2(aiPath.GetSeekPosition().x, aiPath.GetSeekPosition().z);
        }
        else if (target != null)
        {
            posTo = new Vector2(target.transform.position.x, target.transform.position.z);
        }

        Utl.Direction newDirec = Utl.getMoveDirection2(posFrom, posTo);
        if (currDirec != newDirec)
        {
            currDirec = newDirec;
            if (role != null)
            {
                if (mAttr != null)
                {
                    role.run(currDirec, mAttr.AttackSpeedAddition);
                }
                else
                {
                    role.run(currDirec);
                }
                return;
            }
        }
    }

    /// <summary>
    /// 是否处于攻击范围内
    /// </summary>
    /// <param name="iTarget"></param>
    /// <returns></returns>
    public bool inAttackRange(SFUnit iTarget)
    {
        if (iTarget == null)
        {
            return false;
        }
        // Compares local x/y positions against AttackRange divided by GLVar.ratioOfDis. A null
        // target is never in range.
        Vector2 posTarget1 = new Vector2(transform.localPosition.x, transform.localPosition.y);
        Vector2 posTarget2 = new Vector2(iTarget.transform.localPosition.x, iTarget.transform.localPosition.y);

        float range = mAttr.AttackRange / GLVar.ratioOfDis;
        return Vector2.Distance(posTarget1, posTarget2) <= range;
    }

    /// <summary>
    /// 是否处于攻击范围内
    /// </summary>
    /// <param name="iTarget"></param>
    /// <param name="range"></param>
    /// <returns></returns>
    public bool inAttackRange(SFUnit iTarget, float range)
    {
        if (iTarget == null)
        {
            return false;
        }
        Vector2 posTarget1 = new Vector2(transform.localPosition.x, transform.localPosition.y);
        Vector2 posTarget2 = new Vector2(iTarget.transform.localPosition.x, iTarget.transform.localPosition.y);

        // The same test as above, but with a fixed radius instead of attack range.
        return Vector2.Distance(posTarget1, posTarget2) <= range;
    }

    /// <summary>
    /// 是否处于攻击范围内
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public bool inAttackRange(SFUnit from, SFUnit to, float offset = 0)
    {
        if (to == null)
        {
            return false;
        }
        // Tests range between two arbitrary units, widened by offset. Only a null `to` is guarded.
        Vector2 posTarget1 = new Vector2(from.transform.localPosition.x, from.transform.localPosition.y);
        Vector2 posTarget2 = new Vector2(to.transform.localPosition.x, to.transform.localPosition.y);

        float range = mAttr.AttackRange / GLVar.ratioOfDis;
        return Vector2.Distance(posTarget1, posTarget2) <= range + offset;
    }

    /// <summary>
    /// 是否处于攻击范围内
    /// </summary>
    /// <param name="targetPos"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public bool inAttackRange(Vector3 targetPos, float offset = 0)
    {
        // Uses world x/z positions, unlike the local x/y overloads. It is used with arrival points
        // from getTargetArrivePoint.
        Vector2 posTarget1 = new Vector2(transform.position.x, transform.position.z);
        Vector2 posTarget2 = new Vector2(targetPos.x, targetPos.z);
        float range = mAttr.AttackRange / GLVar.ratioOfDis;
        return Vector2.Distance(posTarget1, posTarget2) <= range + offset;
    }

    public void _doSearchTargert()
    {
        // Delays the real search by a random number of tenths of a second taken from NextInt(0,
        // 3).
        int searchtime = Toolkit.NumEx.NextInt(0, 3);
        Invoke("__doSearchTargert", ((float)searchtime) / 10);
    }
    /// <summary>
    /// A watchdog armed when a search starts. If the unit is still in PATH_FINDING after 2 s, the
    /// whole A* graph is rescanned and the search repeated. The shared static flag limits this to
    /// one rescan per 3 s across all characters.
    /// </summary>
    private void checkAStarState()
    {
        if (isAstarScan)
        {
            return;
        }
        isAstarScan = true;

        if (state == ESprite.State.PATH_FINDING)
        {
            AstarPath.active.Scan();
            doSearchTargert();       // 搜索新的单位
        }
        Invoke("resetScanFlag", 3);
    }

    private void resetScanFlag()
    {
        isAstarScan = false;
    }

    /// <summary>
    /// Does nothing if a search is already running. Otherwise it enters PATH_FINDING, stops the
    /// attack loop and arms the watchdog.
    /// </summary>
    public void __doSearchTargert()
    {
        try
        {
            if (state == ESprite.State.PATH_FINDING)
            {
                return;
            }
            state = ESprite.State.PATH_FINDING;
            CancelInvoke("attackDirec");
            CancelInvoke("checkAStarState");

            Invoke("checkAStarState", 2);


            unitsInScan = new ArrayList();

            tempTarget = null;
            mPathLen = 0;
            indexScan = 0;
            isGetNearstPath = false;
            isGetAttackWall = false;
            unitsInScan.Clear();
            // Defending units simply attack the nearest unit, or go idle and cheer when there is
            // none.
            if (this.isDefense)
            {
                m_NearestUnit = FPublic.getNearestUnit(this);
                m_currNearestUnit = m_NearestUnit;
                if (m_NearestUnit != null)
                {
                    state = ESprite.State.ATTACK;
                    _target = m_NearestUnit;
                }
                else
                {
                    _target = null;
                    state = ESprite.State.IDLE;
                    stopPathFinding();
                    role.cheer(currDirec);
                }
                return;
            }
            else
            {
                // Attackers scan for units. An empty scan goes straight to _finishPathFinding,
                // which ends in IDLE with a cheer.
                unitsInScan = FPublic.getUnitsInScan(this);
                if (unitsInScan == null || unitsInScan.Count == 0)
                {
                    m_NearestUnit = null;
                    m_currNearestUnit = null;
                    _finishPathFinding();
                }
                else if (!isGetAttackWall)
                {
                    if (!isLeader)
                    {
                        // 如果有探路员，跟随最近的队员过去
                        leader = (SFCharacter)FPublic.getLeaderInScan2(this, 20);
                        if (leader != null)
                        {
                            isLeader = false;
                            // Follows a leader within 20 units whose live target differs from this
                            // unit's target.
                            if (leader.target != null && leader.target != this.target && !leader.target.isDead)
                            {
                                m_NearestUnit = leader.target;
                                m_currNearestUnit = leader.target;

                                tempTarget = (m_NearestUnit).gameObject;
                                if (leader.state == ESprite.State.ATTACK && leader.aiPath.path != null)
                                {
                                    // Reuses the leader's finished path instead of searching. The
                                    // target is assigned through the field, so no new path request
                                    // is made, and this unit becomes a leader others can follow.
                                    aiPath.OnPathComplete(leader.aiPath.path);
                                    state = ESprite.State.ATTACK;
                                    if (target != null)
                                    {
                                        target.onBeTarget(this);
                                    }
                                    target = leader.target;
                                    isArriveTarget = false;
                                    MoveNow();
                                    isLeader = true;		// 我成为下一个探路员

                                }
                                else
                                {
                                    // The leader has no usable path yet, so this unit checks
                                    // reachability to the leader's target itself.
                                    _finishPathFinding();
                                }
                                return;
                            }
                        }
                    }
                    isLeader = true;

                    if (unitsInScan != null && unitsInScan.Count > 0)
                    {
                        // Entry 0 of the scan is taken as the nearest unit. tempTarget is set only
                        // when that unit is already in attack range.
                        m_NearestUnit = (SFUnit)unitsInScan[0];
                        m_currNearestUnit = m_NearestUnit;
                        if (inAttackRange(m_NearestUnit))
                        {
                            tempTarget = (m_NearestUnit).gameObject;

                        }
                        else
                        {
                            tempTarget = null;
                        }
                        _finishPathFinding();
                    }
                }
                else
                {
                    m_NearestUnit = FPublic.getNearestWall((SFUnit)this);
                    if (m_NearestUnit != null)
                    {
                        tempTarget = (m_NearestUnit).gameObject;
                        _finishPathFinding();
                    }
                }
            }
        }
        catch (Exception e)
        {
            TaklingData.self.OnError(e.ToString());
        }
    }
    public void _onGetPathPoints(GameObject itarget, Vector3[] points)
    {
    }

    /// <summary>
    /// Projects each world point into local space by moving the shared SCfg.self.emptyObj. Returns
    /// false at the first point beyond scanRange. An empty array yields true.
    /// </summary>
    public bool isAllPointInScan(Vector3[] points)
    {
        Vector2 posTarget1 = new Vector2(transform.localPosition.x, transform.localPosition.y);

        for (int i = 0; i < points.Length; i++)
        {
            SCfg.self.emptyObj.transform.position = points[i];
            Vector2 posTarget2 = new Vector2(SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
            if (Vector2.Distance(posTarget1, posTarget2) > scanRange)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Sums the x/z segment lengths starting from this unit's position. For example, from (0,0)
    /// through (3,0,4) and (3,0,10): 5 + 6 = 11. An empty list gives 0.
    /// </summary>
    public float pathLen(List<Vector3> points)
    {
        float length = 0;
        Vector2 posTarget1 = new Vector2(transform.position.x, transform.position.z);
        List<Vector3> points1 = new List<Vector3>();
        points1.AddRange(points);

        for (int i = 0; i < points1.Count; i++)
        {
            Vector2 posTarget2 = new Vector2(points1[i].x, points1[i].z);
            length += Vector2.Distance(posTarget1, posTarget2);
            posTarget1 = posTarget2;
        }
        points1.Clear();
        points1 = null;
        return length;
    }

    /// <summary>
    /// Compares local x/y distance with scanRange, or with r in the overload below.
    /// </summary>
    public bool inScan(SFUnit u)
    {
        Vector2 posTarget1 = new Vector2(transform.localPosition.x, transform.localPosition.y);
        Vector2 posTarget2 = new Vector2(u.transform.localPosition.x, u.transform.localPosition.y);
        if (Vector2.Distance(posTarget1, posTarget2) > scanRange)
        {
            return false;
        }
        return true;
    }

    public bool inScan(SFUnit u, float r)
    {
        Vector2 posTarget1 = new Vector2(transform.localPosition.x, transform.localPosition.y);
        Vector2 posTarget2 = new Vector2(u.transform.localPosition.x, u.transform.localPosition.y);
        if (Vector2.Distance(posTarget1, posTarget2) > r)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Resolves a search. An in-range pick attacks at once. A flying unit heads straight for entry
    /// 0. Otherwise an asynchronous reachability check runs and calls canReachTarget or
    /// cannotReachTarget.
    /// </summary>
    public void _finishPathFinding()
    {
        if (isDead)
        {
            return;
        }
        if (tempTarget != null)
        {
            SFUnit m_target = tempTarget.GetComponent<SFUnit>();
            if (inAttackRange(m_target))
            {
                state = ESprite.State.ATTACK;
                target = m_target;
                isArriveTarget = false;
                OnArriveTarget(null);
            }
            else
            {
                // The tolerance for the reachability check. Melee units use arriveDistance + 10
                // (15 gives 25). Units with a Projectile use scaled attack range minus 5 (20 gives
                // 15).
                float rangeDiff = arriveDistance + 10;
                if (!string.IsNullOrEmpty(mAttr.Projectile))
                {
                    rangeDiff = mAttr.AttackRange / GLVar.ratioOfDis - 5;
                }

                aiPath.canReach(getTargetArrivePoint(m_target), rangeDiff, canReachTarget, cannotReachTarget);
            }
        }
        else if (unitsInScan.Count > 0)
        {
            if (tempTarget != null && inAttackRange(m_NearestUnit))
            {
                state = ESprite.State.ATTACK;
                target = m_NearestUnit;
                isArriveTarget = false;
                OnArriveTarget(null);
            }
            else if (isCanFly)
            {
                m_NearestUnit = (SFUnit)unitsInScan[0];
                state = ESprite.State.ATTACK;
                _target = m_NearestUnit;
            }
            else
            {
                float rangeDiff = arriveDistance + 10;
                if (!string.IsNullOrEmpty(mAttr.Projectile))
                {
                    rangeDiff = mAttr.AttackRange / GLVar.ratioOfDis - 5;
                }

                aiPath.canReach(getTargetArrivePoint(m_NearestUnit), rangeDiff, canReachTarget, cannotReachTarget);
            }
        }
        else
        {
            // Nothing to attack: the unit idles and cheers.
            state = ESprite.State.IDLE;
            role.cheer(currDirec);
            return;
        }
    }

    private void getNearstPath()
    {
        if (isDead)
        {
            return;
        }
        isGetNearstPath = true;
        aiPath.canMove = false;
        // Plans paths to at most the first three scanned units, starting with index 0.
        pathFindingAllTimes = unitsInScan.Count > 3 ? 3 : unitsInScan.Count;
        indexScan = 0;
        tempTarget = ((SFUnit)unitsInScan[indexScan]).gameObject;
        aiPath.startPathFinding(getTargetArrivePoint(((SFUnit)unitsInScan[indexScan])));
    }

    private void onGetNearstUnit()
    {
    }

    /// <summary>
    /// The reachability callback. It ignores the path and, unless the unit is dead or in normal or
    /// visit mode, calls the parameterless overload by name after 0.1 s.
    /// </summary>
    private void canReachTarget(Pathfinding.Path p)
    {
        if (isDead || GLVar.currMode == GLVar.Mode.normal || GLVar.currMode == GLVar.Mode.visit)
        {
            return;
        }
        Invoke("canReachTarget", 0.1f);
    }

    /// <summary>
    /// Commits to m_NearestUnit by assigning the target field directly. Jumping units re-plan with
    /// jumps. A path shorter than two points triggers a new search instead of moving.
    /// </summary>
    private void canReachTarget()
    {
        if (isDead)
        {
            return;
        }
        if (m_NearestUnit != null)
        {
            state = ESprite.State.ATTACK;
            if (target != null)
            {
                target.onBeTarget(this);
            }

            target = m_NearestUnit;
            isArriveTarget = false;

            if (isCanJump)
            {
                aiPath.SearchPathWithJump(getTargetArrivePoint(target));
                MoveNow();
            }

            if (aiPath.path.vectorPath.Count < 2)
            {
                doSearchTargert();
            }
            else
            {
                MoveNow();
            }
        }
        else
        {
            state = ESprite.State.IDLE;
            doSearchTargert();
        }
    }

    private void cannotReachTarget(Pathfinding.Path p)
    {
        if (isDead || GLVar.currMode == GLVar.Mode.normal || GLVar.currMode == GLVar.Mode.visit)
        {
            return;
        }
        Invoke("cannotReachTarget", 0.1f);
    }

    /// <summary>
    /// With the target unreachable, the nearest wall between the end of the path (or this unit's
    /// position) and the target becomes the target. Without a wall, the unit still attacks the
    /// target if it is alive; otherwise it searches again.
    /// </summary>
    private void cannotReachTarget()
    {
        if (isDead)
        {
            return;
        }
        // 路径的终点，没有路径时用自己的位置
        Vector3 pathEnd = transform.position;
        if (aiPath.path != null && aiPath.path.vectorPath != null && aiPath.path.vectorPath.Count > 0)
        {
            pathEnd = aiPath.path.vectorPath[aiPath.path.vectorPath.Count - 1];
        }

        if (m_NearestUnit == null)
        {
            state = ESprite.State.IDLE;
            doSearchTargert();
            return;
        }

        SFUnit wall = FPublic.getNearestWall(pathEnd, m_NearestUnit.gameObject);
        if (wall != null)
        {
            state = ESprite.State.ATTACK;
            _target = wall;
        }
        else if (!m_NearestUnit.isDead)
        {
            state = ESprite.State.ATTACK;
            _target = m_NearestUnit;
        }
        else
        {
            state = ESprite.State.IDLE;
            doSearchTargert();
        }
    }

    public void _doAttack(FBullet.Type type = FBullet.Type.arrow)
    {
        // Default bullet speed is 2.
        _doAttack(type, 2);
    }

    public void _doAttack(FBullet.Type type, float speed)
    {
        try
        {
            if (isDead)
            {
                return;
            }
            // Attacks only after arriving at a live target. Otherwise the unit searches again.
            if (target == null || target.isDead || !isArriveTarget)
            {
                doSearchTargert();
                return;
            }
            // Archers deal damage instantly. Other units fire a pooled bullet from 5 units above
            // the body, offset by randomX/randomY, and damage arrives with the bullet through
            // onFinishAttack.
            if (this is SFArcher)
            {
                onFinishAttack2();
            }
            else
            {
                FBullet bullet = SCfg.self.bulletPool.borrowObject();
                bullet.fire(type, this, _target, 0, false, onFinishAttack, (role.transform.localPosition + Vector3.up * 5), new Vector2(randomX, randomY), speed);
            }
            FPublic.playSound(mAttr.AttackEffect);
        }
        catch (Exception e)
        {
            TaklingData.self.OnError(e.ToString());
        }
    }

    public void onFinishAttack2()
    {
        if (isDead)
        {
            return;
        }
        onFinishAttack(null);
    }

    /// <summary>
    /// A null argument means a direct hit. A bullet deals damage only if the target is unchanged
    /// and alive, and the bullet goes back to the pool either way.
    /// </summary>
    public void onFinishAttack(object obj)
    {
        FBullet bullet = (FBullet)obj;
        if (bullet == null)
        {
            _doTargetHurt(FBullet.Type.arrow);
        }
        else
        {
            if (target == bullet.toUnit && target != null && !target.isDead)
            {
                _doTargetHurt(bullet.type);
            }
            SCfg.self.bulletPool.returnObject(bullet);
        }
    }

    public void _doTargetHurt(FBullet.Type btype = FBullet.Type.arrow)
    {
        try
        {
            // The hit effect plays at the body sprite for characters and at the transform for
            // other units.
            if (_target.isCharacter)
            {
                EffectHit.play(this, ((SFCharacter)_target).role.transform.position, btype);
            }
            else
            {
                EffectHit.play(this, _target.transform.position, btype);
            }

            float newHurt = 0;
            newHurt = mAttr.Damage;

            // Splash: every unit within DamageRadius takes full Damage, multiplied by
            // PreferedTargetDamageMod for buildings of the preferred class, and is then relieved.
            if (mAttr.DamageRadius > 0)
            {
                ArrayList units = FPublic.getUnitsInRadius(this, target, mAttr.DamageRadius / GLVar.ratioOfDis);
                foreach (SFUnit targetUnit in units)
                {
                    newHurt = mAttr.Damage;
                    if (targetUnit.isBuilding && ((SBuilding)targetUnit).stBuilding.building().BuildingClass == mAttr.PreferedTargetBuilding)
                    {
                        newHurt *= mAttr.PreferedTargetDamageMod;
                    }
                    targetUnit.onHurt(this, newHurt);
                    targetUnit.onRelieve();
                }
            }
            else
            {
                // Single target: Damage, multiplied by the preferred-building mod when it applies,
                // then by hurtBoost, truncated to int. For example, 20 × 2 × 1.5 = 60.
                if (target.isBuilding && ((SBuilding)target).stBuilding.building().BuildingClass == mAttr.PreferedTargetBuilding)
                {
                    newHurt *= mAttr.PreferedTargetDamageMod;
                }
                else
                {
                    newHurt = mAttr.Damage;
                }
                target.onHurt(this, (int)(newHurt * hurtBoost));
            }
        }
        catch (Exception e)
        {
            TaklingData.self.OnError(e.ToString());
        }
    }


    /// <summary>
    /// 近身
    /// </summary>
    public void _onNear()
    {
    }

    /// <summary>
    /// 可视
    /// </summary>
    public void _onSight()
    {
    }

    /// <summary>
    /// 经过
    /// </summary>
    public void _onTick()
    {
    }

    /// <summary>
    /// 被设为目标
    /// </summary>
    public void _onBeTarget(SFUnit unit)
    {
        // Marks this unit as being attacked.
        isOnAttacking = true;
    }

    /// <summary>
    /// 被解除目标
    /// </summary>
    public void _onRelieve()
    {
        isOnAttacking = false;
        // Hides the life bar one second after the unit stops being a target. A hit in between
        // cancels the hide.
        Invoke("hideLifeBar", 1);
    }
    private void hideLifeBar()
    {
        ProgressBar_Life.gameObject.SetActive(false);
    }

    /// <summary>
    /// 被攻击
    /// </summary>
    public void _onHurt(SFUnit attacker, float hurt)
    {
        if (isDead || mAttr == null)
        {
            return;
        }
        CancelInvoke("hideLifeBar");
        ProgressBar_Life.gameObject.SetActive(true);

        // A negative hurt heals. The result is capped at the maximum, which for heroes comes from
        // the hero data. For example, 50 − (−30) = 80, capped to 70 if the maximum is 70.
        currHitpoints -= hurt;
        int maxHitpoint = 0;
        if (isHero())
        {
            maxHitpoint = UIDataUtil.getHeroFullHitpoints(((SFHero)this).HeroData);
        }
        else
        {
            maxHitpoint = mAttr.Hitpoints;
        }
        currHitpoints = currHitpoints > maxHitpoint ? maxHitpoint : currHitpoints;
        if (mAttr != null)
        {
            setLifeBar(currHitpoints / mAttr.Hitpoints);
        }

        // On death in fight mode, a hero attacker gains one experience point.
        if (currHitpoints <= 0)
        {
            onDead();
            if (GLVar.currMode == GLVar.Mode.fight && attacker != null && attacker.isCharacter && ((SFCharacter)attacker).isHero())
            {
                ((SFHero)attacker).addHeroExp(1);
            }
        }
    }


    /// <summary>
    /// 挂了
    /// </summary>
    public void _onDead(bool isPlayDie = true)
    {
        // Runs once. Moving to IDLE also removes the unit from the attacker count if it was
        // attacking. With isPlayDie false, the death effect and the battle report are skipped,
        // which flyout relies on. CancelInvoke stops every pending Invoke, including the attack
        // loop.
        if (isDead)
        {
            return;
        }
        isDead = true;					// 死亡标记

        isArriveTarget = false;			// 不到达标记
        stopPathFinding();
        state = ESprite.State.IDLE;
        if (target != null)
        {
            target.onRelieve();
        }
        if (isPlayDie)
        {
            IamDead();
            battle.someOneDead(this);
        }
        releasPathManger();
        CancelInvoke();
    }

    /// <summary>
    /// 释放pathmanager的加载
    /// </summary>
    public void releasPathManger()
    {
    }

    /// <summary>
    /// Plays the death sound unless the unit is a gnome engineer. Non-hero units with a role are
    /// deactivated and replaced by a pooled death animation placed at the body position.
    /// </summary>
    public void IamDead()
    {
        if (!isGnomeEngineer())
        {
            FPublic.playSound(mAttr.DieEffect);
        }
        if (role != null && !isHero())
        {
            NGUITools.SetActive(gameObject, false);
            SFCharacterDie die = CharacterPool.borrowDie();
            die.transform.parent = battle.transform;
            die.transform.localScale = Vector3.one;
            die.transform.localEulerAngles = Vector3.zero;
            die.transform.position = role.transform.position;
            die.play();
            return;
        }
    }
    public void resetBoost()
    {
        hurtBoost = 1;
        speedBoost = 0;
    }
    /// <summary>
    /// Takes percents and a duration in milliseconds. hurtBoost 150 becomes a ×1.5 multiplier,
    /// speedBoost 20 becomes +0.2, and stayTime 3000 resets both after 3 s. A new call replaces the
    /// pending reset.
    /// </summary>
    public void setBoost(int hurtBoost, int speedBoost, int stayTime)
    {
        this.hurtBoost = hurtBoost / 100f;
        this.speedBoost = speedBoost / 100f;
        CancelInvoke("resetBoost");
        Invoke("resetBoost", stayTime / 1000f);
    }

    public float speed //角色移动速度
    {
        get {
            // For example, Speed 20 with no boost gives 20 × 1.28 × 2.8 / 10… with no boost the
            // factor is 1, so 20 × 2.8 / 10 = 5.6. The getter throws if mAttr is unset.
            float speed = mAttr.Speed * (1 + speedBoost) * 2.8f / 10;
                return speed;
        }
    }
    public override void clean()
    {
        // Cancels all Invokes and coroutines before the base reset, so no scheduled callback fires
        // on a recycled unit. The unit is left marked dead.
        isAstarScan = false;
        CancelInvoke();
        StopAllCoroutines();
        base.clean();
        resetBoost();
        preDirec = Utl.Direction.none;
        currDirec = Utl.Direction.stay;

        leader = null;				// 路线导航员
        isDead = true;				// 死亡标志
        isArriveTarget = false;
        isFinishInit = false;
        isCanJump = false;
        isCanFly = false;			// 是否飞行标志
        isLeader = false;
        isMovingToTroop = false;
        attackerIndex = 0;
        hurtEfficIndex = 0;

        isDoingJumpMagic = false;
    }
    /// <summary>
    /// 获得目标到达点
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public Vector3 _getTargetArrivePoint(SFUnit target)
    {
        Vector3 arrivePoint = Vector3.zero;
        // A null target gives Vector3.zero. For buildings, FPublic.getArrivePoint computes the
        // point from the building's areaPanel.
        if (target == null)
        {
            return arrivePoint;
        }
        arrivePoint = target.transform.position;
        if (target.isBuilding)
        {
            SMapUnit mtarget = (SMapUnit)target;
            if (mtarget == null)
            {
                return arrivePoint;
            }
            arrivePoint = FPublic.getArrivePoint(this, mtarget.areaPanel.transform);
        }
        return arrivePoint;
    }


    /// <summary>
    /// 跳到房子坐标上
    /// </summary>
    public void moveToTroopHousing()
    {
        // Runs only while active, in TRAINING, not already walking, and with a STroop_Housing
        // home.
        if (isMovingToTroop)
        {
            return;
        }
        if (!gameObject.activeSelf || _state != ESprite.State.TRAINING)
        {
            return;
        }
        if (home == null || !(home is STroop_Housing) || mAttr == null)
        {
            return;
        }
        isMovingToTroop = true;
        isCanJump = true;
        Vector3 toPoint = ((STroop_Housing)home).point.position;
        // 做个范围后拿目标位置
        float randDis1 = Toolkit.NumEx.NextInt(-100, 100) / 200f;
        float randDis2 = Toolkit.NumEx.NextInt(-100, 100) / 200f;
        toPoint += new Vector3(randDis1, 0, randDis2);
        float stopRange = 20;
        // Ground units path there with jumps and stop within 20. Flying units reposition straight
        // there. Arrival goes through OnArriveTarget, which calls finishMovetoTroop.
        if (!mAttr.isFlying)
        {
            aiPath.endReachedDistance = stopRange;
            aiPath.SearchPathWithJump(toPoint);
        }
        else
        {
            UpdateRun(toPoint);
            isArriveTarget = false;
            reposition.repositionNow(toPoint, speed, stopRange, OnMove, OnArriveTarget, true);
        }
    }

    /// <summary>
    /// Schedules the next walk home, after 2 to 6 s per NextInt. This keeps training units moving
    /// around their housing.
    /// </summary>
    private void finishMovetoTroop(object obj)
    {
        idleDirec();
        currDirec = Utl.Direction.stay;
        isMovingToTroop = false;
        if (!IsInvoking("moveToTroopHousing"))
        {
            Invoke("moveToTroopHousing", Toolkit.NumEx.NextInt(2, 6));
        }
    }

    public void setDepth()
    {
        SDepthManager.setDepth(this.gameObject);
        SDepthManager.setShadeDepth(shadow);
    }

    /// <summary>
    /// 只前往单位，不攻击
    /// </summary>
    /// <param name="obj"></param>
    private void onMoveToBuilding(object obj)
    {
        // For ground units, the sprite is raised while the map reports a wall in the movement
        // direction. Each wall step renews a 0.2 s timer that lowers it again.
        setDepth();
        if (mAttr == null || (mAttr != null && !mAttr.isFlying))
        {
            Vector3 pre = transform.localPosition;
            Vector3 pre2 = transform.position;

            Vector2 posFrom = new Vector2(transform.position.x, transform.position.z);
            Vector2 posTo = Vector2.zero;
            if (isCanJump && target != null)
            {
                posTo = new Vector2(target.transform.position.x, target.transform.position.z);
            }
            else
            {
                posTo = new Vector2(aiPath.GetSeekPosition().x, aiPath.GetSeekPosition().z);
            }
            Utl.Direction newDirec = Utl.getMoveDirection(posFrom, posTo);

            if (STown.getByMapXyIsWall(pre.x, pre.y, newDirec))
            {
                role.transform.localPosition = role.m_jumpPos;
                CancelInvoke("stopJump");
                Invoke("stopJump", 0.2f);
                isJumping = true;
                UpdateRun();
            }
            else
            {
                role.transform.localPosition = role.m_pos;
                isJumping = false;
                UpdateRun();
            }
        }
    }

    private void stopJump()
    {
        role.transform.localPosition = role.m_pos;
    }

    /// <summary>
    /// 扔沸腾药水
    /// </summary>
    public void cannonBurst()
    {
        // Pushes the unit by its random offset divided by 20 (randomX −7 gives −0.35) at 25 times
        // its speed.
        Vector3 toPos = transform.localPosition + new Vector3(randomX / 20f, randomY / 20f, 0);
        reposition.repositionNow(toPos, speed * 25, 5);
    }

    /// <summary>
    /// 击飞
    /// </summary>
    public void flyout()
    {
        // The unit dies without the usual death report, plays the trap animation and is thrown to
        // y −1400 along SCfg.self.paraCurve, drifting randomX × 50 sideways.
        _onDead(false);				// 角色死亡
        NGUITools.SetActive(shadow.gameObject, false);
        NGUITools.SetActive(ProgressBar_Life.gameObject, false);
        FPublic.playSound(mAttr.DieEffect);
        role.trap(currDirec);
        flyDelta = 0;
        Vector3 toPos = new Vector3(transform.localPosition.x + randomX * 50, -1400, -200);
        reposition.repositionNow(toPos, speed * 20, 0.5f, OnFlyout, OnFinishFlyout, false, SCfg.self.paraCurve);
    }

    private void OnFlyout(object obj)
    {
        // The reposition progress arrives as a float. For example, 0.5 scales the unit to 1.5.
        float v = (float)obj;
        transform.localScale = new Vector3(1 + v, 1 + v, 1 + v);
    }

    private void OnFinishFlyout(object obj)
    {
        reposition.isMoveNow = false;
        transform.localScale = Vector3.one;
        NGUITools.SetActive(shadow.gameObject, true);
        NGUITools.SetActive(gameObject, false);
        // The battle learns of the death only here, when the flyout ends.
        battle.someOneDead(this);
    }

    /// <summary>
    /// 跳跃魔法
    /// </summary>
    /// <param name="stayTime"></param>
    public void jumpMagic(int stayTime)
    {
        // Ignores repeat casts while active. For stayTime / 100 seconds (300 gives 3 s) the unit
        // counts as flying, so the new search moves it straight to its target.
        if (isDoingJumpMagic)
        {
            return;
        }
        isDoingJumpMagic = true;
        isCanFly = true;

        doSearchTargert();
        role.transform.localPosition = role.m_jumpPos;
        CancelInvoke("disappearJump");
        Invoke("disappearJump", stayTime / 100f);
    }

    public void disappearJump()
    {
        isDoingJumpMagic = false;
        isCanFly = false;
    }

    /// <summary>
    /// Freezes movement, animation, path following and this component's updates. regain below turns
    /// them back on.
    /// </summary>
    public void pause()
    {
        reposition.enabled = false;
        role.movieclip.enabled = false;
        aiPath.pause();
        this.enabled = false;
    }

    public void regain()
    {
        reposition.enabled = true;
        role.movieclip.enabled = true;
        aiPath.regain();
        this.enabled = true;
    }
}
