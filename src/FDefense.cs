/*
 * Defending side, holding lists of its buildings, traps, obstacles and units. It counts as alive
 * while any building that is not a wall is still alive.
 */
using UnityEngine;
using Toolkit;

public class FDefense : FBaseUser
{

	public NewList buildings = new NewList();
	public NewList traps = new NewList();
	public NewList obstacles = new NewList();
	public NewList decos = new NewList();
	public NewList characters = new NewList();
	public NewList spells = new NewList();
	public NewList heros = new NewList();
	
	public FDefense(){}

	public override bool isLived()
	{
		// Walls are skipped, so a base with only walls left counts as beaten. Each item is cast to
		// SBuilding.
		foreach (SBuilding item in buildings) {
			if(!item.isWall && item.isLived)
				return true;
		}
		return false;
	}
}
