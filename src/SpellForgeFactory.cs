/*
 * Exposes two fields of the shared StorageStruct.my store: its spell factory list and its last
 * spell build date.
 */
using UnityEngine;
using System.Collections;

public class SpellForgeFactory {

	public SpellForgeFactory () {

	}

	public System.Collections.ArrayList items {
		get {
		
			// Creates and stores the list on first read, so this getter returns a list instead of
			// null.
			if (StorageStruct.my.spellfactorys==null) {
				StorageStruct.my.spellfactorys = new ArrayList();
			} 

			return StorageStruct.my.spellfactorys;
		}
	}

	public long cooldown {
		get {
			return StorageStruct.my.lastBuildSpellDate;
		} set {
			StorageStruct.my.lastBuildSpellDate = value;
		}
	}

}
