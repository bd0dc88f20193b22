/*
 * Attacking side. It is alive while its characters count is above zero, or while any character in
 * runCharacters is still alive.
 */
using UnityEngine;
using Toolkit;

public class FOffense : FBaseUser
{
	public int characters;
	public NewList spells = new NewList();
	public NewList runCharacters = new NewList();
	public NewList usedSpells = new NewList();
	public NewList heros = new NewList();
	
	public FOffense(){}

    public override bool isLived()
    {
		if (characters > 0) {
			return true ;
		}
		foreach (SFCharacter item in runCharacters) {
			if(item.isLived)
				return true;
		}
		return false;

    }
}
