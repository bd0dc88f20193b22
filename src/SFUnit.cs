/*
 * Base class for every battle unit. It holds the side (offense or defense), map position, level
 * and hitpoints, and declares the callbacks each concrete unit must implement. Type checks such as
 * isBuilding or isHero test the runtime class. Side checks look at which of offense and defense is
 * set, and a unit with both set counts as both.
 */
using UnityEngine;

public abstract class SFUnit : UIEventListener  {
	public const float scanRange = 500f;	//搜索目标的范围
	
	/**
	 * -------------------------fields---------------------------------
	 */
	public FBattle 			battle;			//所属战斗
	public FOffense		offense;		//所属进攻方数据
	public FDefense		defense;		//所属防守方数据
	[HideInInspector] public int 			id;				//ID
	[HideInInspector] public int			lvl;			//等级
	[HideInInspector] public int 			x;				//地图X
	[HideInInspector] public int			y;				//地图Y
	/// <summary>
	/// Stored in encoded form through DataStorageRules; read and write it only through
	/// currHitpoints.
	/// </summary>
	[HideInInspector] private float	_currHitpoints;	//当前生命值
	public bool 		_isDead;		//死亡状态
	
	public SFUnit target;

	public bool isDead {
		get { 
			return _isDead;
		}
		set {
			_isDead = value;
		}
	}

	public bool isOffense {		//是否是进攻方
		get {
			return offense != null;
		}
	}

	public bool isDefense {		//是否是防守方
		get {
			return defense != null;
		}
	}

	public bool isBuilding {	//是否是建筑
		get {
			return this is SBuilding;
		}
	}

	public bool isTrap {		//是否是陷阱
		get {
			return this is STrap;
		}
	}

	public bool isObstacle {	//是否是障碍
		get {
			return this is SObstacle;
		}
	}

	public bool isDeco {	//是否是装饰地块	
		get {
			return this is SDeco;
		}
	}

	public bool isSpell {		//是否是法术
		get {
			return this is FSpell;
		}
	}
	
	public bool isCharacter {	//是否是战士
		get {
			return this is SFCharacter;
		}
	}
	
	public bool isHero() {
		return this is SFHero;
	}
	public bool isKing() {
		return this is SFBarbarianKing;
	}
	public bool isQueen()
	{
		return this is SFArcherQueen;
	}
	public bool isArchmage() {
		return this is SFArchmage;
	}
	
	public bool isGnomeEngineer() {
		return this is SFGnomeEngineer;
	}

	/// <summary>
	/// Reads hitpoints only and does not depend on isDead.
	/// </summary>
	public bool isLived {		//是否还活着
		get {
			return currHitpoints > 0;
		}
	}

	public float currHitpoints {
		get {
			return DataStorageRules.decodeFloat(_currHitpoints);
		}
		set {
			_currHitpoints = DataStorageRules.encodeFloat(value);
		}
	}

	public bool isWall {		//是否是城墙
		get {
			// Ids from 100001001 to 100001010 inclusive count as walls.
			if (id >= 100001001 && id <= 100001010) {
				return true;
			}
			return false;
		}
	}
	
	/**
	 * abstract methods
	 */
	public abstract void doSearchTargert();
	public abstract void doAttack();
	public abstract void onTick();
	public abstract void onBeTarget(SFUnit unit);
	public abstract void onRelieve();
	public abstract void onSight();
	public abstract void onNear();
	public abstract void onHurt(SFUnit attacker, float hurt, bool isSpell = false);
	public abstract void onDead();

	/**
	 * clean
	 */
	public virtual void clean() {
		// Resets death, target and attack bookkeeping so the unit can be reused. SFHero calls this
		// before its own cleanup.
		isDead = false;
		target = null;
		isOnAttacking = false;
    	attackerIndex = 0;
    	hurtEfficIndex = 0;
	}
	
	/**
	 * is attacking now
	 */
	public bool isOnAttacking = false;
    [HideInInspector] public int attackerIndex = 0;
    [HideInInspector] public int hurtEfficIndex = 0;
}
