/*
 * A non-combat villager that wanders between defense buildings. init sets it up idle with no life
 * bar and starts working, which sends it to a random building every 7 s. After 11 trips it heads
 * for the town hall, and finishWork then stops its pathing and the loop. The three-argument init
 * and all combat callbacks do nothing.
 */
using UnityEngine;

public class SFVillager : SFCharacter {
	public override void init(int lev, FOffense offense, FDefense defense) {}
	
	public void init() {
		state = ESprite.State.IDLE;
		isCanJump = true;
		ProgressBar_Life.gameObject.SetActive(false);
		preDirec = Utl.Direction.none;
		currDirec = Utl.Direction.back;
		lvl = 1;
		
		role.init(string.Empty, 1, null, null);
		
		aiPath.init(null, OnMove, OnArriveTarget);
		
		// A very small arrive distance, 0.05, compared with 20 for SFWorker.
		arriveDistance = 0.05f;
		aiPath.endReachedDistance = arriveDistance;
		aiPath.speed = 50f;
		
		setDepth();
		isFinishInit = true;
		
		working();
	}
	
	private int workingTimes;
	
	public void working() {
		// workingTimes counts trips. After the eleventh trip the count is 11, so the next call
		// sends the villager home.
		if (workingTimes > 10) {
			goHome(GLVar.town_Hall.transform.position, finishWork);
			return;
		}
		// With no buildings it returns without rescheduling, which ends the loop.
		if (SCfg.self.battle.defense.buildings.Count == 0) {
			return;
		}
		
		int index = Toolkit.NumEx.NextInt(0, SCfg.self.battle.defense.buildings.Count);
		SFUnit target = (SFUnit)(SCfg.self.battle.defense.buildings[index]);
		gotoWork(target);
		workingTimes ++;
		Invoke("working", 7f);
	}
	
	public void gotoWork(SFUnit target) {
		aiPath.OnArrive = OnArriveTarget;
		state = ESprite.State.ATTACK;
		this.target = target;
		startPathFinding(getTargetArrivePoint(target));
		MoveNow();
	}
	
	public void finishWork(System.Object obj = null) {
		stopPathFinding();
		CancelInvoke("working");
		releasPathManger();
	}
	
	public void goHome(Vector3 homePos, AICallback arriveCallback) {
		// Cancelling the loop stops a later trip from replacing the path home.
		CancelInvoke("working");
		aiPath.OnArrive = arriveCallback;
		startPathFinding(homePos);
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
	
	public override void doAttack() {
		if (!isArriveTarget) {
			return;
		}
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
