/*
 * A builder figure that walks to a target and works on it. init prepares it idle with no life bar,
 * and gotoWork sets the target and calls chgWorkPoint. Once it has arrived, doAttack plays the
 * facing animation and schedules chgWorkPoint 3 s later to re-path. isTimer keeps only one such
 * call pending at a time. goHome and finishWork cancel that loop, and the combat callbacks are
 * empty.
 */
using UnityEngine;

public class SFWorker : SFCharacter {
	public SWorker_Building worker_Building = null;
	
	public override void init(int lev, FOffense offense, FDefense defense) {}
	
	public void init() {
		state = ESprite.State.IDLE;
		isCanJump = true;
		ProgressBar_Life.gameObject.SetActive(false);
		preDirec = Utl.Direction.none;
		currDirec = Utl.Direction.back;
		lvl = 1;
		
		role.init(string.Empty, 1, null, finishGridAn);

		aiPath.init(null, OnMove, OnArriveTarget);
		
		// Arrive distance of 20, much larger than the villager's 0.05.
		arriveDistance = 20f;
		aiPath.endReachedDistance = arriveDistance;
		aiPath.speed = 50f;
		
		setDepth();
		isFinishInit = true;
	}
	
	public void gotoWork(SFUnit target) {
		aiPath.OnArrive = OnArriveTarget;
		state = ESprite.State.ATTACK;
		this.target = target;
		chgWorkPoint();
	}
	
	public void finishWork() {
		stopPathFinding();
		CancelInvoke("chgWorkPoint");
		releasPathManger();
	}
	
	public void goHome(Vector3 homePos, AICallback arriveCallback) {
		CancelInvoke("chgWorkPoint");
		aiPath.OnArrive = arriveCallback;
		aiPath.SearchPathWithJump(homePos);
		MoveNow();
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
	
	/// <summary>
	/// True while a chgWorkPoint call is pending; chgWorkPoint clears it so the next doAttack can
	/// schedule another.
	/// </summary>
	private bool isTimer;
	
	private void chgWorkPoint() {
		// target must be an SMapUnit. If it has an fc, the worker goes to that fence's
		// fenceConstPoint instead of the usual arrival point.
		if (((SMapUnit)target).fc != null) {
			aiPath.SearchPathWithJump(((SMapUnit)target).fc.fenceConstPoint.position);
		} else {
			aiPath.SearchPathWithJump(getTargetArrivePoint(target));
		}
		MoveNow();
		
		isTimer = false;
	}
	
	public override void doAttack() {
		if (!isArriveTarget) {
			return;
		}
		if (!isTimer) {
			isTimer = true;
			Invoke("chgWorkPoint", 3f);
		}
		attackDirec();
	}
	
	public override void doSearchTargert() {
		
	}
	
	public override void onBeTarget(SFUnit unit) {
		
	}
	
	public override void onDead() {
		
	}
	
	public override void onHurt(SFUnit attacker, float hurt, bool isSpell = false) {
		
	}
	
	public override void onNear() {
		
	}
	
	public override void onRelieve() {
		
	}
	
	public override void onSight() {
		
	}
	
	public override void onTick() {
		
	}
}
