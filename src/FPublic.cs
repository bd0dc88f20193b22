/*
 * Answers targeting and scanning questions for a battle and handles a few battle events. The query
 * methods copy units from the shared SCfg.self.battle offense or defense lists into a temporary
 * list. They filter that list by isAttackTarget, liveness, walls, resource buildings or a
 * preferred building class, and by distance. They then return either a list ordered by
 * DistanceComparer2 or the single best match. Separate helpers make defenders or attackers search
 * again when a unit joins or a building dies, place characters taken from CharacterPool, and play
 * sounds. Sound playback shares two static hashtables: a clip cache and a count of clips playing,
 * capped per clip name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FPublic
{
	/// <summary>
	/// Counts clips now playing, keyed by AudioClip name. playSound2 raises the count before
	/// playing and finishPlaySound lowers it when playback ends, so the count limits how many
	/// copies of one clip overlap.
	/// </summary>
	private static Hashtable playSoundCount = new Hashtable();
	/// <summary>
	/// Caches loaded clips by resource path. A failed load stores null, and the next call reads
	/// that null as a miss and tries Resources.Load again.
	/// </summary>
	private static Hashtable soudMap = new Hashtable();
    // 获取范围内目标,如果r小于0则返回范围内所有目标，isDefende用来判断某人是否判断它自己
    public static ArrayList getUnitsInRadius(Vector2 pos, float r, bool isDefense)
    {
        ArrayList dist = new ArrayList();
        ArrayList units = new ArrayList();
        // isDefense picks the side whose own units are returned. True gives defending characters,
        // then buildings. False gives the attackers' running characters. A side that is null
        // leaves the list empty.
        if (isDefense)
        {
            if (SCfg.self.battle.defense != null)
            {
                units.AddRange(SCfg.self.battle.defense.characters);
                units.AddRange(SCfg.self.battle.defense.buildings);
            }
        }
        else
        {
            if (SCfg.self.battle.offense != null)
                units.AddRange(SCfg.self.battle.offense.runCharacters);
        }

        if (units == null)
            return dist;
            Vector2 v2 = pos;
            // A negative r turns the distance test off, so r = -1 returns every living unit of
            // that side; getNearestUnit2 uses it this way.
            foreach (SFUnit unit in units)
            {
                if (unit.isDead)
                    continue;
                // Distances here are measured on localPosition x/y, unlike getNearestWall(Vector3,
                // GameObject) and getArrivePoint, which use world x/z.
                Vector2 v0 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);

                // Example: pos (0,0), r = 2, unit at (3,4) gives distance 5 > 2, so the unit is
                // left out.
                if (r < 0 || (!unit.isDead && Vector2.Distance(v2, v0) <= r))
                {
                    dist.Add(unit);
                }
            }
        
        // AddRange copied only references, so clearing this temporary list leaves the battle's own
        // lists untouched.
        units.Clear();
        units = null;
        return dist;
    }
    
	
	
	// 获取范围内目标
	public static ArrayList getUnitsInRadius(SFUnit attacker, SFUnit unit, float r)
	{
		// Finds units on the same side as unit within r of it that attacker can hit. unit is in
		// the list it searches and counts at distance 0 when attacker can hit it.
		ArrayList dist = new ArrayList();
		if(unit == null)
			return dist;

		ArrayList units = new ArrayList();
        if (unit.isDefense)
        {
            if (SCfg.self.battle.defense != null)
            {
                units.AddRange(SCfg.self.battle.defense.characters);
                units.AddRange(SCfg.self.battle.defense.buildings);
            }
        }
        else
        {
            if (SCfg.self.battle.offense != null)
                units.AddRange(SCfg.self.battle.offense.runCharacters);
        }

        if (units == null)
            return dist;

        // The search is centred on unit, not on attacker.
        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;
			foreach(SFUnit unit2 in units)
			{
				// 普通角色不能攻击空军目标
				if(!isAttackTarget(attacker, unit2) || unit2.isDead)
					continue;
				v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
				if(!unit2.isDead &&
                   Vector2.Distance(v2, v0) <= r)
				{
					dist.Add(unit2);
				}
			}

        // Orders the result by distance from unit's game object; getNearestUnit2 takes element 0
        // of such a sort as the nearest.
        dist.Sort(new DistanceComparer2(unit.gameObject));

        units.Clear();
        units = null;
		return dist;
	}
    /// <summary>
    /// Characters may hit buildings only with GroundTargets set, and hit characters by flying state
    /// (AirTargets or GroundTargets). Buildings hit characters only, and traps are set off by
    /// characters by flying state (AirTrigger or GroundTrigger). Any other pairing returns false.
    /// </summary>
    public static bool isAttackTarget(SFUnit attacker, SFUnit target)
    {
        // The casts below rely on isCharacter, isBuilding and isTrap matching the object's real
        // type. The checks run in that order, so the first flag that is true decides.
        if (target == null || target.isDead)
            return false;
        if (attacker.isCharacter)
        {
            SFCharacter caNode = (SFCharacter)attacker;
            if (target.isBuilding)
            {
                return caNode.mAttr.GroundTargets;
            }
            else if (target.isCharacter)
            {
                SFCharacter tNode = (SFCharacter)target;
                return tNode.mAttr.isFlying ? caNode.mAttr.AirTargets : caNode.mAttr.GroundTargets;
            }
            else
                return false;
        }
        else if (attacker.isBuilding)
        {
            SBuilding caNode = (SBuilding)attacker;
            if (target.isCharacter)
            {
                SFCharacter tcNode = (SFCharacter)target;
                return tcNode.mAttr.isFlying ? caNode.stBuilding.building().AirTargets : caNode.stBuilding.building().GroundTargets;
            }
            else
                return false;
        }
        else if (attacker.isTrap && target.isCharacter)
        {
            Database.Trap trap = ((STrap)attacker).stTrap.trap();
            return ((SFCharacter)target).mAttr.isFlying ? trap.AirTrigger : trap.GroundTrigger;
        }
        else
            return false;
    }
	
	
	// 获取范围内目标,如果r小于0则返回范围内所有目标
	public static ArrayList getUnitsInScan(SFUnit unit, float r = -1)
	{
		// Unlike getUnitsInRadius, this searches the enemy side: an attacking unit sees defending
		// characters and buildings, and any other unit sees the running attackers.
		ArrayList dist = new ArrayList();
		if(unit == null)
			return dist;

        ArrayList units = new ArrayList();
        if (unit.isOffense)
        {
            if (SCfg.self.battle.defense != null)
            {
                units.AddRange(SCfg.self.battle.defense.characters);
                units.AddRange(SCfg.self.battle.defense.buildings);
            }
        }
        else
        {
            if (SCfg.self.battle.offense != null)
                units.AddRange(SCfg.self.battle.offense.runCharacters);
        }
		if(units == null)
			return dist;

        // Holds preferred-class buildings within range. When one is found, this list replaces the
        // general result.
        ArrayList BCdist = new ArrayList() ; //存放经过过滤后的目标
        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
		Vector2 v0;
		// Becomes true when any living, attackable building of the preferred class exists, even
		// one outside r.
		bool bFind=false;
		if(unit.isOffense)
		{
			foreach(SFUnit unit2 in units)
			{
				// 普通角色不能攻击空军目标
				if(!isAttackTarget(unit, unit2) || unit2.isDead)
					continue;
				// unit is cast to SFCharacter, so the attacking side is expected to scan only with
				// characters. A wall whose BuildingClass matches the preference is kept here,
				// because only the other branch skips walls.
				if(unit2.isBuilding && (((SFCharacter)unit).mAttr.PreferedTargetBuilding == ((SBuilding)unit2).stBuilding.building().BuildingClass))
				{
					bFind=true;
                    v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
					if( r < 0 ||(!unit2.isDead && 
		               Vector2.Distance(v2, v0) <= r))
					{
						BCdist.Add(unit2);
					}
				}
				else
				{
					// Outside the preferred class, walls are never returned as scan targets.
					if(unit2.isWall)
					{
						continue;
					}
					v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
					if( r < 0 ||(!unit2.isDead && 
		               Vector2.Distance(v2, v0) <= r))
					{						
			           dist.Add(unit2);
					}
				}
			}
		}
		else
		{
			// Defenders ignore r here and get every running attacker they can hit; isAttackTarget
			// already drops dead ones.
			foreach(SFUnit unit2 in units)
			{
				// 普通角色不能攻击空军目标
				if(!isAttackTarget(unit, unit2))
					continue;
                dist.Add(unit2);
			}
		}
		// Example: r = 5, a preferred building at distance 8 and a cannon at distance 3. bFind is
		// true but BCdist is empty, so the method returns an empty list rather than the cannon.
		if (bFind) 
		{  //如果在目标中找到优先目标建筑则取消所有攻击目标返回优先目标合集
			dist.Clear();
			dist=BCdist;
		}
        dist.Sort(new DistanceComparer2(unit.gameObject));


        units.Clear();
        units = null;
        return dist;
	}
	
	// 搜索主将
	public static SFUnit getLeaderInScan(SFUnit unit, float r)
	{
		// Searches unit's own side for a living character within r that shares unit's mAttr.gid
		// and is a leader. It returns the first match in list order, not the nearest, or null.
		// Every unit is cast to SFCharacter.
		SFUnit dis = null;
		ArrayList units = new ArrayList();
		if(unit.isDefense)
		{
			units.AddRange(SCfg.self.battle.defense.characters);
		}
		else
		{
			units.AddRange(SCfg.self.battle.offense.runCharacters);
		}

        if (units == null)
            return null;

        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;
        foreach (SFUnit unit2 in units)
        {
            v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
			if(!unit2.isDead && 
               Vector2.Distance(v2, v0) <= r &&
			   ((SFCharacter)unit2).mAttr.gid == ((SFCharacter)unit).mAttr.gid &&
			   ((SFCharacter)unit2).isLeader)
			{
				dis = unit2;
				break;
			}
		}

        units.Clear();
        units = null;
		return dis;
	}
	
    // 搜索主将
    public static SFUnit getLeaderInScan2(SFUnit unit, float r)
    {
        // Same search as getLeaderInScan, but candidates are placed by prePos instead of their
        // current position. A non-leader of the same gid also qualifies if it is attacking, has a
        // target and has a path. Whichever qualifying unit comes first in the list wins, so a
        // non-leader can be chosen before a leader.
        SFUnit dis = null;
        ArrayList units = new ArrayList();
        if (unit.isDefense)
        {
            units.AddRange(SCfg.self.battle.defense.characters);
        }
        else
        {
            units.AddRange(SCfg.self.battle.offense.runCharacters);
        }

        if (units == null)
            return null;

        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;
        foreach (SFUnit unit2 in units)
        {
            v0 = new Vector2(((SFCharacter)unit2).prePos.x, ((SFCharacter)unit2).prePos.y);
            if (!unit2.isDead &&
               Vector2.Distance(v2, v0) <= r &&
               ((SFCharacter)unit2).mAttr.gid == ((SFCharacter)unit).mAttr.gid)
            {
                if (((SFCharacter)unit2).isLeader)
                {
                    dis = unit2;
                    break;
                }
                else if (((SFCharacter)unit2).state == ESprite.State.ATTACK && ((SFCharacter)unit2).target != null && ((SFCharacter)unit2).aiPath.path != null)
                {
                    dis = unit2;
                    break;
                }
            }
        }

        units.Clear();
        units = null;
        return dis;
    }

    // 攻击其他任何方向的建筑
    public static ArrayList getUnitsInScanAll(SFUnit unit, float r)
    {
        // Works like getUnitsInScan without the preferred-building rule: enemy units unit can hit,
        // walls skipped, within r, ordered by distance.
        ArrayList dist = new ArrayList();
        if (unit == null)
            return dist;

        ArrayList units = new ArrayList();
        if (unit.isOffense)
        {
            if (SCfg.self.battle.defense != null)
            {
                units.AddRange(SCfg.self.battle.defense.buildings);
                units.AddRange(SCfg.self.battle.defense.characters);
            }
        }
        else
        {
            if (SCfg.self.battle.offense != null)
                units.AddRange(SCfg.self.battle.offense.runCharacters);
        }
        if (units == null)
            return dist;

        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;
        foreach (SFUnit unit2 in units)
        {
            if (!isAttackTarget(unit, unit2))
                continue;
            if (unit2.isWall)
            {
                continue;
            }
            v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
            if (!unit2.isDead &&
               Vector2.Distance(v2, v0) <= r)
            {
                dist.Add(unit2);
            }
        }
        dist.Sort(new DistanceComparer2(unit.gameObject));

        units.Clear();
        units = null;
        return dist;
    }

    // 搜索城墙
    public static ArrayList getWallsInScan(SFUnit unit, float r)
    {
        // Always reads the defenders' buildings, whatever unit's side. Walls are kept without an
        // isDead check. getOptimalAttackWall and getWallScanHasAttackWall call this with radius
        // 500.
        ArrayList dist = new ArrayList();
        if (unit == null)
            return dist;
        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;
        ArrayList units = SCfg.self.battle.defense.buildings;
        foreach (SFUnit unit2 in units)
        {
            if (!unit2.isWall)
                continue;
            v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
            if (Vector2.Distance(v2, v0) <= r)
            {
                dist.Add(unit2);
            }
        }
        dist.Sort(new DistanceComparer2(unit.gameObject));
        return dist;
    }
	// 最近的目标
	public static SFUnit getNearestUnit(SFUnit unit)
	{
		// Returns the nearest attackable enemy. For an attacker, the nearest preferred-class
		// building wins over everything else: a preferred building at 10 beats a cannon at 2.
		if(unit == null)
			return null;
        ArrayList units = new ArrayList();
        if (unit.isOffense)
        {
            units.AddRange(SCfg.self.battle.defense.characters);
            units.AddRange(SCfg.self.battle.defense.buildings);
        }
        else
        {
            units.AddRange(SCfg.self.battle.offense.runCharacters);
        }
        if (units == null)
            return null;

        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;

		SFUnit minUnit = null;
		SFUnit minUnit2 = null;
        // Zero (up to 0.001) means no candidate yet. A candidate at distance 0 leaves min unset,
        // so the next candidate replaces it.
        float min = 0;
        float min2 = 0;
        float d;
		if(unit.isOffense)
		{
			foreach(SFUnit unit2 in units)
			{
				// 普通角色不能攻击空军目标
				if(!isAttackTarget(unit, unit2) || unit2.isDead)
					continue;
				// Preferred-class buildings compete only among themselves through min2/minUnit2;
				// all other non-wall targets use min/minUnit.
				if(unit2.isBuilding && (((SFCharacter)unit).mAttr.PreferedTargetBuilding == ((SBuilding)unit2).stBuilding.building().BuildingClass))
				{
					if(!unit2.isDead)
					{
                        v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
						d = Vector2.Distance(v2, v0);
						if(min2 <= 0.001f || d < min2)
						{
			                min2 = d;
			                minUnit2 = unit2;
						}
					}
				}
				else
				{
					if(unit2.isWall)
					{
						continue;
					}
					if(!unit2.isDead)
					{
                        v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
						d = Vector2.Distance(v2, v0);
						if(min <= 0.001f || d < min)
						{
			                min = d;
			                minUnit = unit2;
						}
					}
				}
			}
		}
		else
		{
			foreach(SFUnit unit2 in units)
			{
				// 普通角色不能攻击空军目标
				if(!isAttackTarget(unit, unit2) || unit2.isDead)
					continue;
                v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
				d = Vector2.Distance(v2, v0);
				if(min <= 0.001f || d < min)
				{
	                min = d;
	                minUnit = unit2;
				}
			}
		}
        units.Clear();
        units = null;
		if(minUnit2==null)
			return minUnit;
		else 
	    	return minUnit2;
	}
	
	/// <summary>
	/// The attacker nearest to a defence or trap: with canAttack only one it can hit (as
	/// getNearestUnit), otherwise any living one.
	/// </summary>
	public static SFUnit getNearestUnit2(SMapUnit unit, bool canAttack)
	{
		if (canAttack)
			return getNearestUnit(unit);
		// With r = -1 and isDefense false, this collects every living running attacker, whatever
		// its distance, before sorting.
		ArrayList all = getUnitsInRadius(new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y), -1, false);
		all.Sort(new DistanceComparer2(unit.gameObject));
		return all.Count > 0 ? (SFUnit)all[0] : null;
	}

	// 最近的目标
	public static SFUnit getNearestUnitAll(SFUnit unit)
	{
		// Nearest attackable non-wall enemy with no preferred-class rule. ik1 marks the first
		// candidate, so unlike getNearestUnit a unit at distance 0 is kept.
		if(unit == null)
			return null;
		ArrayList units = new ArrayList();
		if(unit.isOffense)
		{
			units.AddRange(SCfg.self.battle.defense.buildings);
			units.AddRange(SCfg.self.battle.defense.characters);
		}
		else
		{
			units.AddRange(SCfg.self.battle.offense.runCharacters);
		}
		if(units == null)
			return null;
		
		Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;

		SFUnit minUnit = null;
	
        float min = 0;
        int ik1 = 0;

        float d;
		foreach(SFUnit unit2 in units)
		{
			// 普通角色不能攻击空军目标
			if(!isAttackTarget(unit, unit2))
				continue;
			if(unit2.isWall)
			{
				continue;
			}
			if(!unit2.isDead)
			{
                v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
				d = Vector2.Distance(v2, v0);
				if(ik1 == 0 || d < min)
				{
					
	                min = d;
	                minUnit = unit2;
				}
			}
			// ik1 also counts candidates that fail the isDead test, and only those that pass
			// isAttackTarget and the wall check reach here.
			ik1++;
		}
        units.Clear();
        units = null;
        return minUnit;
	}
	
		// 受伤最重的角色
	public static SFUnit getBadestHealthChar(SFUnit unit)
	{
		// Always scans the running attackers, whatever unit's side, and returns the one unit can
		// hit with the most hitpoints missing.
		ArrayList units = new ArrayList();
		units.AddRange(SCfg.self.battle.offense.runCharacters);
		
		if(units == null)
			return null;
		SFUnit minUnit = null;
	
        float min = 0;
        int ik1 = 0;

        float d;
		foreach(SFUnit unit2 in units)
		{
			// 普通角色不能攻击空军目标
			if(!isAttackTarget(unit, unit2))
				continue;
		
			if(!unit2.isDead)
			{
				
				// Missing hitpoints as an absolute amount, not a ratio: 100 max with 40 left (60)
				// beats 500 max with 450 left (50). On a tie the earlier unit stays.
				d = ((SFCharacter)unit2).mAttr.Hitpoints - unit2.currHitpoints;
			
				if(ik1 == 0 || d > min)
				{
					
	                min = d;
	                minUnit = unit2;
				}
			}
			ik1++;
		}
        units.Clear();
        units = null;
        return minUnit;
	}
	
	
	// 最近的城墙
	public static SFUnit getNearestWall(SFUnit unit)
	{
		// Nearest wall in the enemy lists of an attacker, by local x/y. Walls are not checked for
		// isDead here, and the first wall seen sets the starting minimum.
		if(unit == null)
			return null;
        ArrayList units = new ArrayList();
        if (unit.isOffense)
        {
            units.AddRange(SCfg.self.battle.defense.buildings);
            units.AddRange(SCfg.self.battle.defense.characters);
        }
        else
        {
            units.AddRange(SCfg.self.battle.offense.runCharacters);
        }
        if (units == null)
            return null;

        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;

		SFUnit minUnit = null;
	
        float min = 0;
        int ik1 = 0;

        float d;
		foreach(SFUnit unit2 in units)
		{
			// 这里不能打除了城墙以外的单位
			if(!unit2.isWall)
				continue;
			v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
			d = Vector2.Distance(v2, v0);
			if(ik1 == 0 || d < min)
			{
	            min = d;
	            minUnit = unit2;
			}
			
			ik1++;
		}
        units.Clear();
        units = null;
        return minUnit;
	}
    // 得到最近的墙体和捷径点
    public static SFUnit getNearestWall(Vector3 pos, GameObject target)
    {
        // Picks a wall that is both near pos and on the way to target, using world x/z. Only the
        // defenders' buildings are searched.
        if (target == null)
            return null;
        ArrayList units = new ArrayList();
        units.AddRange(SCfg.self.battle.defense.buildings);
        if (units == null)
            return null;

        Vector2 v2 = new Vector2(pos.x,pos.z);
        Vector2 v3 = new Vector2(target.transform.position.x, target.transform.position.z);
        Vector2 v0;

        SFUnit minUnit = null;

        float min = 0;
        int ik1 = 0;

        float d;
        foreach (SFUnit unit2 in units)
        {
            // 这里不能打除了城墙以外的单位
            if (!unit2.isWall)
                continue;
            v0 = new Vector2(unit2.transform.position.x, unit2.transform.position.z);
            // Distance from pos counts double. Example: wall A at 3 from pos and 10 from target
            // scores 16; wall B at 5 and 4 scores 14, so B is chosen.
            d = Vector2.Distance(v2, v0)*2+Vector2.Distance(v0,v3);
            if (ik1 == 0 || d < min)
            {
                min = d;
                minUnit = unit2;
            }

            ik1++;
        }
        units.Clear();
        units = null;
        return minUnit;
    }
	
	
	//战场防守方获取最佳攻击的城墙节点
	public static SFUnit getOptimalAttackWall(SFUnit unit, SFUnit targetBuilding)
	{
		// Looks for a wall lying roughly on the line from unit to targetBuilding that is already
		// being attacked. Returns null when there is none or when the wall is not between them.
		float angle=0;
		float angle1=0;
		float mindistance=0;
		SFUnit optimalWall=null;
		
		Vector2 unitPos= new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
		Vector2 targetBuildingPos=new Vector2(targetBuilding.transform.localPosition.x, targetBuilding.transform.localPosition.y);
		
		// angle0 is the direction from unit to the building. A wall counts as in line when its own
		// direction to the building differs from angle0 by less than 10, in whatever units
		// Utl.calculateAngle returns.
		float angle0=Utl.calculateAngle(unitPos, targetBuildingPos);
		
		ArrayList walls = getWallsInScan(unit, 500);
        Vector2 WallPos;
        // walls is sorted by distance from unit, so the first in-line wall being attacked is also
        // the nearest such wall.
        foreach (SFUnit wall in walls)
		{
			WallPos=new Vector2(wall.transform.localPosition.x, wall.transform.localPosition.y);
		
				angle1=Utl.calculateAngle(WallPos, targetBuildingPos);
				angle=angle0-angle1;
			
			if(Mathf.Abs(angle)<10)
			{
				if(wall.isOnAttacking)
				{
					optimalWall=wall;
					break;
				}
			}
			else if(Mathf.Abs(angle)<10)
			{
				float distance=Vector2.Distance(unitPos, WallPos);
				
				if(mindistance<=0.01f || mindistance>= distance)
				{
					mindistance=distance;
				    optimalWall=wall;
				}
			}
		}
		if(optimalWall != null)
		{
			WallPos = new Vector2(optimalWall.transform.localPosition.x, optimalWall.transform.localPosition.y);
			targetBuildingPos = new Vector2(targetBuilding.transform.localPosition.x, targetBuilding.transform.localPosition.y);
			// Example: unit 5 from the building and wall 8 from it means the wall lies behind
			// unit, so no wall is returned.
			if (Vector2.Distance(unitPos, targetBuildingPos) < Vector2.Distance (WallPos, targetBuildingPos)) {
				// 城墙不该在建筑之前
				optimalWall = null;
			}
		}
		
		return optimalWall;
	}
		
	
	
	// 新加人了
	public static void someOneJoin(SFCharacter unit)
	{
		// After a join, every defending character searches again, and so do the buildings and
		// traps whose buildingAttack() or trapAttack() is true. The lock is taken on the
		// defenders' characters list object.
		lock(SCfg.self.battle.defense.characters)
		{
			foreach(SFUnit ch in SCfg.self.battle.defense.characters)
			{
				ch.doSearchTargert();
			}
			foreach(SBuilding bu in SCfg.self.battle.defense.buildings)
			{
				if(bu.buildingAttack())
					bu.doSearchTargert();
			}
            foreach (STrap t in SCfg.self.battle.defense.traps)
            {
                if (t.trapAttack())
                    t.doSearchTargert();
            }
		}
	}
	
	// 有人死了，相应的搜索
	public static void someOneDead(SFUnit unit)
	{
		// Only a building's death causes a new search: each running attacker whose inScan includes
		// that building searches again. The lock is on the attackers' runCharacters list.
		lock(SCfg.self.battle.offense.runCharacters)
		{
			if(unit == null)
				return;
			if(unit.isBuilding)
			{
				
				foreach(SFCharacter ch in SCfg.self.battle.offense.runCharacters)
				{
				    if(ch != null && ch.inScan(unit))
					    ch.doSearchTargert();
				}
				
			}
		}
	}
	
	// 获取一方除城墙外的全部单位
	public static int getEnemyNum(SFUnit unit)
	{
		// Returns raw list sizes with no filtering: for a defender, the running attackers;
		// otherwise all defending buildings plus characters.
		int num = 0;
		if(unit.isDefense)
		{
			num = SCfg.self.battle.offense.runCharacters.Count;
		}
		else
		{
			num = SCfg.self.battle.defense.buildings.Count;
			num += SCfg.self.battle.defense.characters.Count;
		}
		return num;
	}
	
	/// <summary>
	/// Returns a spot near the arrival points under pointRoot for unit, which is cast to
	/// SFCharacter for its randomX/randomY, or Vector3.zero when pointRoot is null.
	/// </summary>
	public static Vector3 getArrivePoint(SFUnit unit, Transform pointRoot)
	{
		if(pointRoot==null)
			return Vector3.zero;
		
		
		float min = 0;
		float min1=0;
		float min2=0;
        float mind = 0;
		Transform point=null;
		Transform point1=null;
		Transform point2=null;
        Vector2 soldierPos = new Vector2(unit.transform.position.x, unit.transform.position.z);
        Vector2 v;
		// Keeps the three children nearest to unit by world x/z in point, point1 and point2,
		// shifting older entries down on each insert; a distance under 0.01 means the slot is
		// empty. Example: distances 4, 2, 3 end as point = 2, point1 = 3, point2 = 4.
		for (int i = 0; i<pointRoot.childCount; i++)
		{
			Transform p = pointRoot.GetChild(i);
            v = new Vector2(p.position.x, p.position.z);

			mind = Vector2.Distance(soldierPos, v);
			
			if(min < 0.01f || mind < min)
			{
				min2=min1;
				point2=point1;
				min1=min;
				point1=point;
				
				min=mind;
				point=p;
			}
			else if(min1<0.01f ||mind < min1)
			{
				min2=min1;
				point2=point1;
				min1=mind;
				point1=p;
			}
			else if(min2<0.01f||mind<min2)
			{
				min2=mind;
				point2=p;
			}
		}
		Vector3 firstOffset=Vector3.zero;
		// randomX > 0 takes the second-nearest point, otherwise the third. point1 or point2 is
		// dereferenced, so pointRoot needs enough children to fill the one chosen.
		if(((SFCharacter)unit).randomX>0)
		{
			firstOffset=point1.transform.position-point.transform.position;
		}
		else
		{
			firstOffset=point2.transform.position-point.transform.position;
		}
		Vector3 randomOffset=new Vector3(((SFCharacter)unit).randomX/10f,0,((SFCharacter)unit).randomY/10f);
		// point plus (neighbour - point) is the neighbour's own position, plus randomX/10 and
		// randomY/10 on x and z. Example: neighbour (2,0,0), randomX 5, randomY -3 gives (2.5, 0,
		// -0.3).
		return point.transform.position+firstOffset+randomOffset;
		
	}
	
	
	// 城墙搜寻
	public static SFUnit getWallScanHasAttackWall(SFUnit wall)
	{
		// Returns the nearest wall within 500 of wall whose isOnAttacking is set, or wall itself
		// when none is. wall is in the searched list, so it wins at distance 0 when it is being
		// attacked.
		ArrayList walls = getWallsInScan(wall, 500);
		float min = 0;
		int ik1 = 0;

		float d;
		SFUnit minUnit = wall;

        Vector2 v2 = new Vector2(wall.transform.localPosition.x, wall.transform.localPosition.y);
        Vector2 v0;

		foreach(SFUnit unit2 in walls)
		{
			if(!unit2.isOnAttacking)
				continue;
			
            v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
			d = Vector2.Distance(v2, v0);
			if(ik1 == 0 || d < min)
			{
				min = d;
				minUnit = unit2;
			}
		
			ik1++;
		}
		return minUnit;
	}
	
	// 最近的目标
	public static SFUnit getNearestRscBuilding(SFUnit unit)
	{
        // Nearest living resource building (isRB) that unit can hit. It reads unit.battle rather
        // than SCfg.self.battle and returns null when there is none.
        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;

        SFUnit minUnit = null;
  
        float min = 0;
        int ik1 = 0;

        float d;
        foreach (SFUnit unit2 in unit.battle.defense.buildings)
        {
            // 普通角色不能攻击空军目标
            if (!isAttackTarget(unit, unit2))
                continue;
            // 不是RB
            if (!((SMapUnit)unit2).isRB)
                continue;
            if (!unit2.isDead)
			{
                v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
				d = Vector2.Distance(v2, v0);
				if(ik1 == 0 || d < min)
				{
					
	                min = d;
	                minUnit = unit2;
				}
			}
			ik1++;
		}
		return minUnit;
	}
	
	
	// 抢夺类的建筑搜寻范围内目标
	public static ArrayList getRscBuildingsInScan(SFUnit unit, float r)
	{
		// Resource buildings within r that unit can hit, living only, ordered by distance. Always
		// taken from the defenders' buildings.
		ArrayList dist = new ArrayList();
		if(unit == null)
			return dist;
		ArrayList units = SCfg.self.battle.defense.buildings;
		if(units == null)
			return dist;
        Vector2 v2 = new Vector2(unit.transform.localPosition.x, unit.transform.localPosition.y);
        Vector2 v0;
        foreach (SFUnit unit2 in units)
        {
            // 普通角色不能攻击空军目标
            if (!isAttackTarget(unit, unit2))
                continue;
            // 不是RB
            if (!((SMapUnit)unit2).isRB)
                continue;
            v0 = new Vector2(unit2.transform.localPosition.x, unit2.transform.localPosition.y);
            if (!unit2.isDead &&
               Vector2.Distance(v2, v0) <= r)
            {
                dist.Add(unit2);
            }
        }
        dist.Sort(new DistanceComparer2(unit.gameObject));
		return dist;
	}
    
    // 抢夺类的建筑
    public static ArrayList getRscBuildings(SFUnit unit)
    {
        // The same as getRscBuildingsInScan with no range limit.
        ArrayList dist = new ArrayList();
        
        ArrayList units = null;
        units = SCfg.self.battle.defense.buildings;
        if (units == null)
            return dist;

        foreach (SFUnit unit2 in units)
        {
            // 普通角色不能攻击空军目标
            if (!isAttackTarget(unit, unit2))
                continue;
            // 不是RB
            if (!((SMapUnit)unit2).isRB)
                continue;
            if (!unit2.isDead)
            {
                dist.Add(unit2);
            }
        }
        dist.Sort(new DistanceComparer2(unit.gameObject));
        return dist;
    }
	
    // 播放声音
    public static void playSound(string sname)
    {
        // Looks up the effect by name in data.DEffects and plays the sound path it names.
        Database.Effect eff = data.DEffects.getByName(sname);

        playSound2(eff.Sound);
    }

    public static void playSound2(string soundPath)
    {
        // An empty or null path plays nothing.
        if (!string.IsNullOrEmpty(soundPath))
        {
            lock (soudMap)
            {
                AudioClip auclip = (AudioClip)soudMap[soundPath];
                if (auclip == null)
                {
                    auclip = Resources.Load(soundPath, typeof(AudioClip)) as AudioClip;
                    soudMap[soundPath] = auclip;
                }
                if (auclip != null)
                {

                    // At most three copies of one clip name play at once; a fourth call while
                    // three are playing is dropped without queuing.
                    if (playSoundCount[auclip.name] == null || (int)playSoundCount[auclip.name] < 3)
                    {
                        playSoundCount[auclip.name] = playSoundCount[auclip.name] == null ? 1 : (int)playSoundCount[auclip.name] + 1;
                        // finishPlaySound is passed as the callback so the count drops when the
                        // clip ends.
                        Utl.PlaySoundWithCallback(SCfg.self, auclip, finishPlaySound);
                    }

                }
            }

        }
    }

    private static void finishPlaySound(object obj)
	{
		AudioClip auclip = (AudioClip)obj;
		if(auclip != null)
		{
			// A missing entry is read as 0 before the decrement, and the next line clamps
			// below-zero results to 0, so the count never stays negative.
			playSoundCount[auclip.name] = (playSoundCount[auclip.name] == null ? 0 : (int)playSoundCount[auclip.name])  - 1;
			playSoundCount[auclip.name] = (int)playSoundCount[auclip.name] < 0 ? 0 : playSoundCount[auclip.name] ;
		}
	}
	
	
	// 部署，增加某人到战场上来
	public static SFCharacter deployCharacter(string name, int lev,
	                                          Vector3 position, FOffense offense, FDefense defense = null, int unionID = 0, 
	                                          SFUnit home = null)
	{
		// Takes a character from CharacterPool by name, places it under the battle transform with
		// unit scale, zero rotation and the given world position, and initialises it before
		// reactivating it.
		SFCharacter node = (SFCharacter)CharacterPool.borrowObj(name);
		
		// 这里会有现象，一些游戏对象会绑定在其它的turn上，所以不能seactive的时候设置其它属性
		node.gameObject.SetActive(false);
		node.gameObject.transform.parent = SCfg.self.battle.transform;
		node.gameObject.transform.localScale = Vector3.one;
		node.gameObject.transform.localEulerAngles = Vector3.zero;
		node.gameObject.transform.position = position;
		node.home = home;
		// init runs while the object is inactive, so Unity's activation callbacks on
		// SetActive(true) see the new level, sides, home and unionID.
		node.init(lev, offense, defense);
		node.unionID = unionID;
		
		node.gameObject.SetActive(true);

		return node;
	}
	
	
	/// <summary>
	/// Hero version: returns null when hero or its data is missing, pools by the hero's Name,
	/// initialises through SFHero with the hero's level and data, and always sets unionID to -1.
	/// </summary>
	public static SFCharacter deployCharacter(StHero hero, Vector3 position, FOffense offense, FDefense defense)
	{		
		if(hero == null || hero.hero == null)
			return null;

		SFCharacter node = (SFCharacter)CharacterPool.borrowObj(hero.hero.Name);
		
		// 这里会有现象，一些游戏对象会绑定在其它的turn上，所以不能seactive的时候设置其它属性
		node.gameObject.SetActive(false);
		node.gameObject.transform.parent = SCfg.self.battle.transform;
		node.gameObject.transform.localScale = Vector3.one;
		node.gameObject.transform.localEulerAngles = Vector3.zero;
		node.gameObject.transform.position = position;
		((SFHero)node).init(hero.lvl, offense, defense, hero);
		node.unionID = -1;
		
		node.gameObject.SetActive(true);
		return node;
	}

}
