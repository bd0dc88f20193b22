/*
 * Runs one battle between an offense side and a defense side, either live from player clicks or as
 * a replay of a recorded attack report. In a live fight, begain sets fight mode and hooks the
 * background click callback. Each click then goes through OnClickBackground, which checks the
 * chosen army slot and the placement, spawns a clan union, a spell or a character, and registers
 * it in the side's lists. In a replay, playBack steps through fData.attackPoints, and each
 * deployment schedules the next one with Invoke after its stored delay. someOneDead prunes the
 * side lists and, once a side is no longer alive, schedules the end notice; end cancels pending
 * replay deployments, and clean returns every character to the pool.
 */
using System;
using System.Collections;
using Pathfinding;
using Toolkit;
using UnityEngine;
/// <summary>
/// Record of one fight: start time, length in milliseconds, target user, and an untyped list of
/// deployments whose items callers must cast.
/// </summary>
public class FightData
{
	public long begainTime;
	public long fightLongMS;
	public StUser targetUser;
	public ArrayList deployInfor = new ArrayList();
}
/// <summary>
/// One deployment: whether it is a spell, its identity and level, its ground position, and its
/// offset in time from the battle start.
/// </summary>
public class EachDeploy
{
	public bool isSpell;
	public int gid;
	public string name;
	public int lev;
	public float x;
	public float y;
	public long deployTimeFromBegain;
}
public partial class FBattle : MonoBehaviour
{
	/// <summary>
	/// isFinish treats tm &lt;= 0 as finished before checking either side, so this acts as the time
	/// left.
	/// </summary>
	public int tm;
	public int rate;
	/// <summary>
	/// FBullet multiplies its per-frame progress by this, so 2 makes projectiles travel twice as
	/// fast.
	/// </summary>
	public float playSpeed = 1f;
	public FOffense offense = new FOffense();
	public FDefense defense = new FDefense();
	public Hashtable attackersCount = new Hashtable();
	/// <summary>
	/// Set by end; it makes a second end a no-op and stops a pending notifyBattleEnd from reporting
	/// the end.
	/// </summary>
	private bool isEndBattle;
	/// <summary>
	/// Stored as Windows file time, in 100-nanosecond ticks.
	/// </summary>
	private long begainTime;
	public StAttackReport fData;
	private Vector3 clickUnitPos = Vector3.zero;
	/// <summary>
	/// Only one union is tracked; clean destroys it and sets this back to null.
	/// </summary>
	private SFUnion union;
	/// <summary>
	/// Index of the next entry in fData.attackPoints to replay.
	/// </summary>
	private int indexDeploy;
	/// <summary>
	/// Throttles red alerts: it is cleared when an alert shows and restored by resetShowAlertFlag 2
	/// seconds later, so at most one alert appears per 2 seconds.
	/// </summary>
	private bool isShowAlert = true;
	public bool isPause;
	/// <summary>
	/// Null sides count as not finished, but an expired tm wins even then.
	/// </summary>
	public bool isFinish()
	{
		if (this.tm <= 0)
		{
			return true;
		}
		if (this.offense == null || this.defense == null)
		{
			return false;
		}
		// Finished once either side is no longer alive.
		if (this.offense.isLived() && this.defense.isLived())
		{
			return false;
		}
		return true;
	}
	private void Start()
	{
	}
	public void begain()
	{
		// Defaults to a budget of 100 characters.
		this.begain(100, StorageStruct.my);
	}
	public void begain(int characters, StUser dfUser)
	{
		// Resets the end guard and the shared fight data before it switches mode and hooks clicks,
		// so the first click sees a fresh battle.
		this.isEndBattle = false;
		FData.init();
		GLVar.currMode = GLVar.Mode.fight;
		SCfg.self.background.onClickCallback = new CallbackWithParam(this.OnClickBackground);
		// A budget that each army or hero deployment lowers by one.
		this.offense.characters = characters;
		this.begainTime = DateTime.Now.ToFileTime();
	}
	public void OnClickBuilding(SFUnit b)
	{
		if (b == null)
		{
			return;
		}
		// Clicking a building deploys at that building's position, as if the ground there was
		// clicked.
		this.OnClickBackground(b.transform.position);
	}
	private void OnClickBackground(object obj)
	{
		// The background callback passes a RaycastHit boxed as object; any other type makes this
		// cast throw.
		RaycastHit raycastHit = (RaycastHit)obj;
		this.OnClickBackground(raycastHit.point);
	}
	private void OnClickBackground(Vector3 pos)
	{
		this.clickUnitPos = pos;
		Vector3 vector = this.clickUnitPos;
		// Clicks do nothing unless the attack target panel is active.
		if (!UIPAttackTarget.self.isActive)
		{
			return;
		}
		CellAttArmy chooseArmy = UIPAttackTarget.self.getChooseArmy();
		if (chooseArmy == null)
		{
			if (this.isShowAlert)
			{
				this.isShowAlert = false;
				UIDataUtil.noticeInfo("TID_OTHER_TROOP_LEFT", Color.red);
				base.Invoke("resetShowAlertFlag", 2f);
			}
			return;
		}
		// vwType 2 deploys the clan union; placement is checked before isUsedClan, so a bad spot
		// still raises the alert after the union is used.
		if (chooseArmy.vwType == 2)
		{
			if (!this.allowDeploy(vector))
			{
				if (this.isShowAlert)
				{
					this.isShowAlert = false;
					UIDataUtil.noticeInfo("TID_INVALID_PLACEMENT", Color.red);
					base.Invoke("resetShowAlertFlag", 2f);
				}
				return;
			}
			if (StorageStruct.attLoot.isUsedClan)
			{
				return;
			}
			// The ground plane is x-z, so the world z is stored as the clan's y.
			StorageStruct.attLoot.clanX = vector.x;
			StorageStruct.attLoot.clanY = vector.z;
			UIPAttackTarget.self.reduceChooseArmyNum();
			this.union = Utl.cloneRes("characters/Union").GetComponent<SFUnion>();
			this.union.init(vector, StorageStruct.attLoot.clanIcon, StorageStruct.attLoot.clanArmys);
		}
		else if (chooseArmy.vwType == 1)
		{
			StAttackArmy stA = chooseArmy.uade.StAttA;
			if (stA == null || stA.num <= 0)
			{
				if (this.isShowAlert)
				{
					this.isShowAlert = false;
					UIDataUtil.noticeInfo("TID_OTHER_TROOP_LEFT", Color.red);
					base.Invoke("resetShowAlertFlag", 2f);
				}
				return;
			}
			// Spells skip allowDeploy and can be cast on any spot that is clicked.
			if (stA.dataType == UIDataUtil.DataType.Magic)
			{
				FMagic component = Utl.cloneRes("fight/magic").GetComponent<FMagic>();
				component.init(stA.ds);
				component.play(vector);
				stA.x = component.transform.position.x;
				stA.y = component.transform.position.z;
				UIPAttackTarget.self.reduceChooseArmyNum();
			}
			else if (stA.dataType == UIDataUtil.DataType.Army)
			{
				if (this.allowDeploy(vector))
				{
					this.offense.characters--;
					// NextInt(-100, 100) / 50 gives an offset of about -2 to 2 on each axis (for
					// example 50 gives 1.0). It spreads units out, and the jittered spot is stored
					// in stA so a replay repeats it.
					float num = (float)NumEx.NextInt(-100, 100) / 50f;
					float num2 = (float)NumEx.NextInt(-100, 100) / 50f;
					vector += new Vector3(num, 0f, num2);
					stA.x = vector.x;
					stA.y = vector.z;
					UIPAttackTarget.self.reduceChooseArmyNum();
					SFCharacter sFCharacter = FPublic.deployCharacter(stA.dc.Name, stA.lvl, vector, this.offense, null, -1, null);
					sFCharacter.setRandom(stA.lazyTimeMs);
					if (this.offense != null)
					{
						this.offense.runCharacters.Add(sFCharacter);
					}
					FPublic.playSound(sFCharacter.mAttr.DeployEffect);
					FPublic.someOneJoin(sFCharacter);
				}
			}
			else if (stA.dataType == UIDataUtil.DataType.Hero)
			{
				// A hero can skip the placement check once newbie reaches 100.
				if (this.allowDeploy(vector) || StorageStruct.my.newbie >= 100)
				{
					this.offense.characters--;
					float num3 = (float)NumEx.NextInt(-100, 100) / 50f;
					float num4 = (float)NumEx.NextInt(-100, 100) / 50f;
					vector += new Vector3(num3, 0f, num4);
					stA.x = vector.x;
					stA.y = vector.z;
					UIPAttackTarget.self.reduceChooseArmyNum();
					SFCharacter sFCharacter2;
					// When newbie equals 114, the hero is spawned on the defense side and added to
					// the defense lists instead of the offense ones.
					if (StorageStruct.my.newbie == 114)
					{
						sFCharacter2 = FPublic.deployCharacter(stA.sthero, vector, null, this.defense);
					}
					else
					{
						sFCharacter2 = FPublic.deployCharacter(stA.sthero, vector, this.offense, null);
					}
					sFCharacter2.setRandom(stA.lazyTimeMs);
					SFHero sFHero = (SFHero)sFCharacter2;
					if (StorageStruct.my.newbie != 114)
					{
						if (this.offense != null)
						{
							this.offense.runCharacters.Add(sFCharacter2);
							if (sFCharacter2.isHero())
							{
								this.offense.heros.Add(sFCharacter2);
							}
						}
					}
					else if (this.defense != null)
					{
						this.defense.characters.Add(sFCharacter2);
						if (sFCharacter2.isHero())
						{
							this.defense.heros.Add(sFCharacter2);
						}
					}
					FPublic.playSound(sFCharacter2.mAttr.DeployEffect);
					FPublic.someOneJoin(sFCharacter2);
				}
			}
			else if (this.isShowAlert)
			{
				this.isShowAlert = false;
				string strByTid = data.DTexts.getStrByTid("TID_INVALID_PLACEMENT");
				SCfg.self.hudtxt.Add(strByTid, Color.red, 0f);
				base.Invoke("resetShowAlertFlag", 2f);
			}
		}
	}
	private void resetShowAlertFlag()
	{
		this.isShowAlert = true;
	}
	/// <summary>
	/// Moves the shared emptyObj to the world point so that its localPosition gives the point in
	/// its parent's space, which STown.putDown then checks. This leaves emptyObj moved.
	/// </summary>
	private bool allowDeploy(Vector3 pos)
	{
		SCfg.self.emptyObj.transform.position = pos;
		return STown.putDown((float)SCfg.self.emptyObj.transform.localPosition.x, (float)SCfg.self.emptyObj.transform.localPosition.y);
	}
	public void someOneDead(SFUnit unit)
	{
		try
		{
			if (this.offense == null || this.defense == null)
			{
				return;
			}
			// Only non-hero offense units are removed, get a tombstone and go back to the pool;
			// offense heroes stay listed.
			if (unit.isOffense)
			{
				if (!unit.isHero())
				{
					Vector2 byMapXy = STown.getByMapXy2((float)unit.transform.localPosition.x, (float)unit.transform.localPosition.y);
					this.offense.runCharacters.Remove(unit);
					STown.putDownTombStone((float)unit.transform.localPosition.x, (float)unit.transform.localPosition.y);
					this.returnUnit(unit);
				}
			}
			else if (unit.isDefense)
			{
				if (unit.isCharacter)
				{
					if (!unit.isHero())
					{
						this.defense.characters.Remove(unit);
						this.returnUnit(unit);
					}
				}
				else if (unit.isBuilding)
				{
					this.defense.buildings.Remove(unit);
				}
				else if (unit.isTrap)
				{
					this.defense.traps.Remove(unit);
				}
				else if (unit.isObstacle)
				{
					this.defense.obstacles.Remove(unit);
				}
				else if (unit.isSpell)
				{
					this.defense.spells.Remove(unit);
				}
				// When a wall falls, the A* graphs are rescanned in a 150-unit box around it so
				// paths can pass through the gap. This is skipped once no buildings remain.
				if (unit.isWall && this.defense.buildings.Count > 0)
				{
					AstarPath.active.UpdateGraphs(new Bounds(unit.transform.position, new Vector3(150f, 150f, 150f)));
				}
			}
			// The end check runs after the removal above. In fight mode the end notice comes 2
			// seconds later; in playback with the guide active, the guide advances.
			// FPublic.someOneDead is only told while the battle goes on.
			if (!this.defense.isLived() || !this.offense.isLived())
			{
				if (GLVar.currMode == GLVar.Mode.fight)
				{
					base.Invoke("notifyBattleEnd", 2f);
				}
				if (GLVar.currMode == GLVar.Mode.playBack && UIPGuide.self.isGuide())
				{
					UIPGuide.self.nextClick();
				}
			}
			else
			{
				FPublic.someOneDead(unit);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.ToString());
		}
	}
	/// <summary>
	/// Runs 2 seconds after the last side falls; if end ran in the meantime, attackEnd is not
	/// called.
	/// </summary>
	private void notifyBattleEnd()
	{
		try
		{
			if (this.isEndBattle)
			{
				return;
			}
			UIPAttackTarget.self.attackEnd();
		}
		catch (Exception ex)
		{
			TaklingData.self.OnError(ex.ToString());
		}
	}
	private void returnUnit(object obj)
	{
		CharacterPool.returnObj((SFCharacter)obj);
	}
	public void end()
	{
		if (this.isEndBattle)
		{
			return;
		}
		this.isEndBattle = true;
		if (GLVar.currMode == GLVar.Mode.playBack)
		{
			// Cancels a queued replay deployment so it cannot spawn units after clean has cleared
			// the lists.
			base.CancelInvoke("doPlayBackDeploy");
		}
		this.clean();
		this.isPause = false;
	}
	/// <summary>
	/// Defense characters and offense runCharacters are released from path management, cleaned,
	/// pooled and deactivated before their lists are cleared. Defense buildings are only dropped
	/// from the list. An exception is reported and stops the rest, which can leave the cleanup
	/// partial.
	/// </summary>
	public void clean()
	{
		try
		{
			this.defense.buildings.Clear();
			foreach (SFUnit sFUnit in this.defense.characters)
			{
				((SFCharacter)sFUnit).releasPathManger();
				sFUnit.clean();
				CharacterPool.returnObj((SFCharacter)sFUnit);
				sFUnit.gameObject.SetActive(false);
			}
			this.defense.characters.Clear();
			this.defense.heros.Clear();
			this.offense.heros.Clear();
			this.defense.decos.Clear();
			this.defense.traps.Clear();
			this.defense.obstacles.Clear();
			this.defense.spells.Clear();
			this.attackersCount.Clear();
			foreach (SFUnit sFUnit2 in this.offense.runCharacters)
			{
				((SFCharacter)sFUnit2).releasPathManger();
				sFUnit2.clean();
				CharacterPool.returnObj((SFCharacter)sFUnit2);
				sFUnit2.gameObject.SetActive(false);
			}
			this.offense.runCharacters.Clear();
			this.offense.usedSpells.Clear();
			if (this.union != null)
			{
				this.union.clean();
				NGUITools.Destroy(this.union.gameObject);
				this.union = null;
			}
		}
		catch (Exception ex)
		{
			TaklingData.self.OnError(ex.ToString());
		}
	}
	public void playBack(StAttackReport fd)
	{
		this.fData = fd;
		this.isEndBattle = false;
		FData.init();
		this.indexDeploy = 0;
		GLVar.currMode = GLVar.Mode.playBack;
		// Clearing the click callback keeps the player from deploying during a replay.
		SCfg.self.background.onClickCallback = null;
		this.playBackDeploy();
	}
	private void endPlayBack()
	{
		this.end();
	}
	/// <summary>
	/// Each delay, lazyTimeMs / 1000 seconds (1500 gives 1.5 s), counts from the previous
	/// deployment, because the next Invoke is only scheduled once the prior one has run. It stops
	/// when indexDeploy reaches the end of the list.
	/// </summary>
	private void playBackDeploy()
	{
		if (this.fData.attackPoints.Count <= this.indexDeploy)
		{
			return;
		}
		StAttackArmy stAttackArmy = (StAttackArmy)this.fData.attackPoints[this.indexDeploy];
		base.Invoke("doPlayBackDeploy", (float)stAttackArmy.lazyTimeMs / 1000f);
	}
	private void doPlayBackDeploy()
	{
		if (this.fData.attackPoints.Count <= this.indexDeploy)
		{
			return;
		}
		StAttackArmy stAttackArmy = (StAttackArmy)this.fData.attackPoints[this.indexDeploy];
		// Replays a spell from its stored gid and level, while live casts use stA.ds.
		if (stAttackArmy.dataType == UIDataUtil.DataType.Magic)
		{
			FMagic component = Utl.cloneRes("fight/magic").GetComponent<FMagic>();
			component.init(stAttackArmy.gid, stAttackArmy.lvl);
			component.play(new Vector3((float)stAttackArmy.x, 0f, (float)stAttackArmy.y));
		}
		else if (stAttackArmy.dataType == UIDataUtil.DataType.Army)
		{
			this.deployCharacter(stAttackArmy.dc.Name, stAttackArmy.lvl, new Vector3((float)stAttackArmy.x, 0f, (float)stAttackArmy.y), this.offense, null, -1, true);
		}
		else if (stAttackArmy.dataType == UIDataUtil.DataType.Hero)
		{
			this.deployCharacter(stAttackArmy, new Vector3((float)stAttackArmy.x, 0f, (float)stAttackArmy.y), this.offense, null, true);
		}
		else if (stAttackArmy.dataType == UIDataUtil.DataType.Clan)
		{
			this.union = Utl.cloneRes("characters/Union").GetComponent<SFUnion>();
			this.union.init(new Vector3((float)stAttackArmy.x, 0f, (float)stAttackArmy.y), stAttackArmy.gid, this.fData.clanCharacters);
		}
		// The index is advanced before the next step is scheduled, so each entry plays once.
		this.indexDeploy++;
		this.playBackDeploy();
	}
	/// <summary>
	/// Registers the unit in the offense lists when off is given (only while this.offense exists),
	/// otherwise in the defense lists. someOneJoin is only called for offense units. The default
	/// unionID of 0 differs from the -1 that callers pass.
	/// </summary>
	public SFCharacter deployCharacter(string name, int lvl, Vector3 v3, FOffense off, FDefense def, int unionID = 0, bool isPlaySund = true)
	{
		SFCharacter sFCharacter = FPublic.deployCharacter(name, lvl, v3, off, def, unionID, null);
		if (off != null)
		{
			if (this.offense != null)
			{
				this.offense.runCharacters.Add(sFCharacter);
				if (sFCharacter.isHero())
				{
					this.offense.heros.Add(sFCharacter);
				}
			}
		}
		else
		{
			this.defense.characters.Add(sFCharacter);
			if (sFCharacter.isHero())
			{
				this.defense.heros.Add(sFCharacter);
			}
		}
		if (isPlaySund)
		{
			FPublic.playSound(sFCharacter.mAttr.DeployEffect);
		}
		if (off != null)
		{
			FPublic.someOneJoin(sFCharacter);
		}
		return sFCharacter;
	}
	/// <summary>
	/// Same registration as the first overload, but it spawns from army.sthero and takes the sound
	/// from the hero data rather than from the spawned unit's attributes.
	/// </summary>
	public SFCharacter deployCharacter(StAttackArmy army, Vector3 v3, FOffense off, FDefense def, bool isPlaySund = true)
	{
		SFCharacter sFCharacter = FPublic.deployCharacter(army.sthero, v3, off, def);
		if (off != null)
		{
			if (this.offense != null)
			{
				this.offense.runCharacters.Add(sFCharacter);
				if (sFCharacter.isHero())
				{
					this.offense.heros.Add(sFCharacter);
				}
			}
		}
		else
		{
			this.defense.characters.Add(sFCharacter);
			if (sFCharacter.isHero())
			{
				this.defense.heros.Add(sFCharacter);
			}
		}
		if (isPlaySund)
		{
			FPublic.playSound(army.sthero.hero.DeployEffect);
		}
		if (off != null)
		{
			FPublic.someOneJoin(sFCharacter);
		}
		return sFCharacter;
	}
	/// <summary>
	/// Same as the StAttackArmy overload, for a bare StHero.
	/// </summary>
	public SFCharacter deployCharacter(StHero sthero, Vector3 v3, FOffense off, FDefense def, bool isPlaySund = true)
	{
		SFCharacter sFCharacter = FPublic.deployCharacter(sthero, v3, off, def);
		if (off != null)
		{
			if (this.offense != null)
			{
				this.offense.runCharacters.Add(sFCharacter);
				if (sFCharacter.isHero())
				{
					this.offense.heros.Add(sFCharacter);
				}
			}
		}
		else
		{
			this.defense.characters.Add(sFCharacter);
			if (sFCharacter.isHero())
			{
				this.defense.heros.Add(sFCharacter);
			}
		}
		if (isPlaySund)
		{
			FPublic.playSound(sthero.hero.DeployEffect);
		}
		if (off != null)
		{
			FPublic.someOneJoin(sFCharacter);
		}
		return sFCharacter;
	}
	/// <summary>
	/// Offense and defense heroes are also in runCharacters and characters, so these loops pause
	/// them too; regain undoes each pause.
	/// </summary>
	public void pause()
	{
		this.isPause = true;
		for (int i = 0; i < this.offense.runCharacters.Count; i++)
		{
			SFCharacter sFCharacter = this.offense.runCharacters[i] as SFCharacter;
			sFCharacter.pause();
		}
		for (int j = 0; j < this.defense.characters.Count; j++)
		{
			SFCharacter sFCharacter2 = this.defense.characters[j] as SFCharacter;
			sFCharacter2.pause();
		}
		for (int k = 0; k < this.defense.buildings.Count; k++)
		{
			SBuilding sBuilding = this.defense.buildings[k] as SBuilding;
			sBuilding.pause();
		}
	}
	public void regain()
	{
		this.isPause = false;
		for (int i = 0; i < this.offense.runCharacters.Count; i++)
		{
			SFCharacter sFCharacter = this.offense.runCharacters[i] as SFCharacter;
			sFCharacter.regain();
		}
		for (int j = 0; j < this.defense.characters.Count; j++)
		{
			SFCharacter sFCharacter2 = this.defense.characters[j] as SFCharacter;
			sFCharacter2.regain();
		}
		for (int k = 0; k < this.defense.buildings.Count; k++)
		{
			SBuilding sBuilding = this.defense.buildings[k] as SBuilding;
			sBuilding.regain();
		}
	}
}
