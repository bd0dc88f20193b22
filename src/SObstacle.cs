/*
 * Manages a clearable map obstacle. initObstacle stores the record and registers tombstones in a
 * shared list. If a clear is under way or reserved, it calls updateObstacleState to join the build
 * or reservation list and attach a fence and worker. setSchedule then ticks once per second,
 * lowering the stored cooldown by 1000 ms until it reaches zero. At zero it reports completion,
 * grants experience and loot, frees the lattice cells and hides the visuals. fastObstacle jumps
 * straight to that finish, cancel undoes the clear without rewards, and goHome with workerHome
 * sends the worker back.
 */
using pumpkin.events;
using System;
using System.Collections.Generic;
using Toolkit;
using UnityEngine;

public class SObstacle : SMapUnit
{
	/// <summary>
	/// Each constructor call overwrites this, so it refers to the most recently created obstacle.
	/// </summary>
	public static SObstacle self;

	public StObstacle stObstacle;

	public SObstacle()
	{
		self = this;
	}

	public void initObstacle(STown.State state, StObstacle stObstacle)
	{
		this.stObstacle = stObstacle;
		id = stObstacle.obstacle().ID;
		if (this is STombStone)
		{
			GLVar.tombStones.Add(this);
		}
		init(stObstacle.x, stObstacle.y, stObstacle.name(), 1, state, false);
		// A positive cooldown means clearing was under way when loaded, so the fence and worker
		// are restored with load true.
		if (this.stObstacle.cooldown > 0L || this.stObstacle.isReservation)
		{
			updateObstacleState(true);
		}
	}

	public void addObstacle()
	{
		StorageStruct.my.obstacles.Add(stObstacle);
	}

	public void setSchedule()
	{
		// Runs only in mode 0; in any other mode no countdown or completion happens here.
		if (GLVar.currMode != 0)
		{
			return;
		}
		Database.Obstacle db = stObstacle.obstacle();
		float num = (float)db.ClearTimeSeconds * 1000f;
		// Cooldown is milliseconds left; e.g. ClearTimeSeconds 10 and cooldown 4000 give 1 -
		// 4000/10000 = 0.6 done.
		float percentage = 1f - (float)stObstacle.cooldown / num;
		_setSchedule(percentage);
		if (stObstacle.cooldown > 0)
		{
			lvlLabel.transform.localPosition = lvlXY;
			nameLabel.transform.localPosition = nameXY;
			progressBar.show();
			NGUITools.SetActive(timeLabel.gameObject, true);
			timeLabel.text = UIDataUtil.getTimeStrMS(stObstacle.cooldown);
			// The label shows the time before this tick's 1000 ms is taken off, and the next call
			// comes one second later.
			stObstacle.cooldown -= 1000L;
			Invoke("setSchedule", 1f);
		}
		else
		{
			stObstacle.cooldown = 0L;
			UIMainBotAnchor.self.hideBotWhenRemoveFinish(this);
			if (GLVar.buildUnits.Contains(this))
			{
				GLVar.buildUnits.Remove(this);
			}
			Net.Client().removeObstacleFinish(stObstacle.id);
			int num2 = addExp();
			lootObstacle(num2);
			// Labels drop 30 units once the progress bar is gone, the same layout cancel uses.
			lvlLabel.transform.localPosition = lvlXY - new Vector3(0f, 30f, 0f);
			nameLabel.transform.localPosition = nameXY - new Vector3(0f, 30f, 0f);
			progressBar.hide();
			NGUITools.SetActive(timeLabel.gameObject, false);
			isBuildState = false;
			StorageStruct.my.obstacles.Remove(stObstacle);
			defense.obstacles.Remove(this);
			// Frees the grid cells this obstacle held so other units can be placed there.
			STown.emptyLattice(poor(nowXY, initXY), tiled._num, this);
			id = 0;
			isClick = false;
			if (GLVar.selectedUnit != null && GLVar.selectedUnit == this)
			{
				GLVar.selectedUnit = null;
			}
			NGUITools.SetActive(mainPanel.gameObject, false);
			NGUITools.SetActive(shadowSprite.gameObject, false);
			NGUITools.SetActive(turfSprite.gameObject, false);
			NGUITools.SetActive(nameLabel.gameObject, false);
			StorageStruct.my.setLoadCurBuilder(-1);
			UIPMyAnchor.self.initVisitSelfView();
		}
	}

	public void goHome()
	{
		// Acts only when a worker is assigned; the worker walks to a sleeping worker building and
		// workerHome runs on arrival.
		if (sfWorker != null)
		{
			SWorker_Building sleepWorKer = SWorker_Building.getSleepWorKer(false);
			sleepWorKer._Idle = true;
			sleepWorKer.sfWorker = sfWorker;
			sfWorker.goHome(sleepWorKer.transform.position, workerHome);
			sfWorker.worker_Building = sleepWorKer;
			sfWorker = null;
		}
	}

	private void workerHome(object obj)
	{
		SFWorker component = ((MonoBehaviour)obj).GetComponent<SFWorker>();
		if (GLVar.characters.Contains(component))
		{
			GLVar.characters.Remove(component);
		}
		if (component != null)
		{
			component.worker_Building.sfWorker = null;
			component.worker_Building.sleep = true;
			component.finishWork();
			UnityEngine.Object.Destroy(component.gameObject);
			component = null;
		}
		// The finish branch of setSchedule hides mainPanel, so a cleared obstacle is destroyed
		// once its worker has arrived home.
		if (!mainPanel.gameObject.activeSelf)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void fastObstacle()
	{
		// Cancelling the pending tick first prevents a second countdown chain; with cooldown zero,
		// setSchedule takes its finish branch at once.
		CancelInvoke("setSchedule");
		stObstacle.cooldown = 0L;
		setSchedule();
	}

	/// <summary>
	/// Stops a clear or reservation without rewards: the obstacle stays in storage and on the grid,
	/// and its worker is sent home.
	/// </summary>
	public void cancel()
	{
		CancelInvoke("setSchedule");
		isBuildState = false;
		stObstacle.cooldown = 0L;
		stObstacle.isReservation = false;
		if (GLVar.reservationUnits.Contains(this))
		{
			GLVar.reservationUnits.Remove(this);
		}
		if (GLVar.buildUnits.Contains(this))
		{
			GLVar.buildUnits.Remove(this);
		}
		goHome();
		progressBar.hide();
		NGUITools.SetActive(timeLabel.gameObject, false);
		lvlLabel.transform.localPosition = lvlXY - new Vector3(0f, 30f, 0f);
		nameLabel.transform.localPosition = nameXY - new Vector3(0f, 30f, 0f);
		Transform transform = base.transform.Find("Fence_const");
		if (transform != null)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}

	public override void doAttack()
	{
	}

	public override void doSearchTargert()
	{
		_doSearchTargert();
	}

	public override void onBeTarget(SFUnit unit)
	{
		_onBeTarget(unit);
	}

	public override void onDead()
	{
		_onDead();
	}

	public override void onHurt(SFUnit attacker, float hurt, bool isSpell = false)
	{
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

	public override void onRelieve()
	{
		_onRelieve();
	}

	public void updateObstacleState(bool load = false)
	{
		if (stObstacle.isReservation)
		{
			if (!GLVar.reservationUnits.Contains(this))
			{
				GLVar.reservationUnits.Add(this);
			}
		}
		else if (!GLVar.buildUnits.Contains(this))
		{
			GLVar.buildUnits.Add(this);
		}
		// The fence is named Fence_const so cancel can find and destroy it with transform.Find.
		FenceConst component = Utl.cloneRes("ui/prefab/Fence_const").GetComponent<FenceConst>();
		if (component != null)
		{
			component.init(this);
			STown.cloneRes(component.gameObject, base.transform);
			Vector3 vector = new Vector3(0f, 10f, -12f);
			component.transform.localPosition = vector;
			component.name = "Fence_const";
			fc = component;
			NGUITools.SetActive(component.newSprite.gameObject, false);
			NGUITools.SetActive(component.upSprite.gameObject, false);
			if (!stObstacle.isReservation)
			{
				// On load the worker is spawned at the fence point; otherwise a sleeping worker is
				// taken, and none is assigned if getSleepWorKer returns null.
				if (load)
				{
					STown.getSFWorker(fc.fenceConstPoint, this, null);
				}
				else
				{
					SWorker_Building sleepWorKer = SWorker_Building.getSleepWorKer(true);
					if (sleepWorKer != null)
					{
						STown.getSFWorker(sleepWorKer.transform, this, sleepWorKer.sfWorker);
						sleepWorKer.sleep = false;
						sleepWorKer._Idle = false;
					}
				}
			}
		}
	}

	public int addExp()
	{
		Database.Obstacle db = stObstacle.obstacle();
		int clearCost = db.ClearCost;
		int num = 0;
		// ClearCost up to 1000 gives 3 exp, up to 10000 gives 5, and above that 7; e.g. 5000 gives
		// 5.
		num = ((clearCost <= 1000) ? 3 : ((clearCost <= 10000) ? 5 : 7));
		UIDataUtil.addUserExp(num);
		return num;
	}

	public void lootObstacle(int exp)
	{
		if (GLVar.currMode != 0)
		{
			return;
		}
		int lootCount = stObstacle.obstacle().LootCount;
		string lootResource = stObstacle.obstacle().LootResource;
		// Clearing one tombstone clears every registered tombstone: each cell is emptied and shows
		// a drift, and the resource total is lootCount times the count, e.g. 4 stones at 10 each
		// give 40.
		if (this is STombStone)
		{
			int count = GLVar.tombStones.Count;
			foreach (STombStone tombStone in GLVar.tombStones)
			{
				Vector2 mapXY = tombStone.mapXY;
				GLVar.lattices[(int)mapXY.x, (int)mapXY.y] = null;
				GameObject original = Utl.cloneRes("ui/prefab/Drift");
				Drift component = STown.cloneRes(original, tombStone.transform).GetComponent<Drift>();
				component.showDrift(Drift.Type.Elixir, lootCount.ToString(), string.Empty);
			}
			if (count > 0)
			{
				GLVar.selectedUnit = null;
				Database.Effect byName = data.DEffects.getByName("Clear Tombstone");
				if (byName != null)
				{
					FPublic.playSound2(byName.Sound);
				}
				Net.Client().destoryTombStone(count);
				GLVar.tombStones.Clear();
				UIDataUtil.changeResAndResetAllocation(lootResource, lootCount * count);
				UIPMyAnchor.self.initVisitSelfView();
			}
		}
		else if (lootCount > 0)
		{
			UIDataUtil.changeResAndResetAllocation(lootResource, lootCount);
			// Other resources are added without a popup; only Diamonds shows the exp and amount
			// drift.
			if (lootResource == "Diamonds")
			{
				GameObject original2 = Utl.cloneRes("ui/prefab/Drift");
				Drift component2 = STown.cloneRes(original2, base.transform).GetComponent<Drift>();
				component2.showDrift(Drift.Type.Diamonds_Exp, exp.ToString(), lootCount.ToString());
			}
		}
	}
}
