/*
 * Links a stored decoration record to its map unit. addDeco enters it in the defence list and the
 * player's storage, and delDeco takes it out of both, frees its map cells and destroys it. Combat
 * events go to shared helpers, and damage is ignored.
 */
using System.Collections.Generic;
using Toolkit;
using UnityEngine;

public class SDeco : SMapUnit
{

	public StDeco stDeco;
	public static SDeco self;
	public SDeco ()
	{
		// self always holds the most recently constructed decoration.
		self = this;
	}

	public void initDeco (STown.State state, StDeco stDeco)
	{
		this.stDeco = stDeco;
		this.id=this.stDeco.deco().ID;
		init (stDeco.x, stDeco.y, this.stDeco.name(), 1, state, false);
	}
	
	public void addDeco ()
	{
		// With no record, nothing is added and putDown is not called.
		if (stDeco != null) {
			Database.Deco deco = this.stDeco.deco ();
			if (deco != null) {

					this.IsUp = false;
					if (!this.IsUp) {
						defense.decos.Add (this);
				}
					this.IsUp = true;
				
			}
			StorageStruct.my.decos.Add (this.stDeco);
			stDeco.isNew = false;
			putDown ();
		}
	}
	
	public void delDeco ()
	{
			defense.decos.Remove (this);
		// The cells are freed before the object is destroyed.
		STown.emptyLattice (poor(nowXY, initXY), tiled._num, this);
		StorageStruct.my.decos.Remove (this.stDeco);
		MonoBehaviour.Destroy (gameObject);
	}

	public override void doAttack ()
	{
	}
	public override void doSearchTargert ()
	{
		_doSearchTargert ();
	}

	public override void onBeTarget (SFUnit unit)
	{
		_onBeTarget (unit);
	}

	public override void onDead ()
	{
		_onDead ();
	}

	public override void onHurt (SFUnit attacker, float hurt, bool isSpell = false)
	{
	}

	public override void onNear ()
	{
		_onNear ();
	}

	public override void onSight ()
	{
		_onSight ();
	}

	public override void onTick ()
	{
		_onTick ();
	}

	public override void onRelieve ()
	{
	}
}
