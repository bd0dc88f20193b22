/*
 * Plays one spell in a fight. init picks the spell record and parents the object under the town.
 * play places it above the target, and a bottle effect is dropped for the spell's GID. When the
 * bottle finishes, the spell's hit loop starts along with a range ring. Each loop reschedules
 * itself with Invoke until numberOfHits runs out, then destroys its effects and the spell object.
 * GIDs 1 and 2 share the damage loop with opposite target sides, 3 applies a boost, and 4 makes
 * characters jump.
 */
using UnityEngine;
using System.Collections;
using data;

public class FMagic : MonoBehaviour {
	private Database.Spell mAttr;
	private int numberOfHits;
	private bool targetIsDeffense;
	/// <summary>
	/// This is the center of every hit. It is taken from the local position in play, and the
	/// lightning jitter never moves it.
	/// </summary>
	private Vector2 targetPos = Vector2.zero;
	private GameObject effect1;
	private GameObject effect2;
	
	public void init(Database.Spell sp){
		mAttr = sp;
		transform.parent = STown.self.transform;
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
	}
	public void init(int gid,int lev){
		init(DSpells.getByGidAndLvl(gid,lev));
	}
	
	/// <summary>
	/// Sets numberOfHits and targetPos before the bottle drops, because the hit loop uses both.
	/// Only GIDs 1 and 2 set targetIsDeffense; the loops for 3 and 4 pass false themselves.
	/// </summary>
	public void play(Vector3 pos){
		transform.position = pos + Vector3.up*20;
		FPublic.playSound(mAttr.DeployEffect);
		numberOfHits = mAttr.NumberOfHits;
		targetPos = (Vector2)transform.localPosition;
		switch(mAttr.GID){
		case 1:
			targetIsDeffense = true;
			dropBottle1("fight/LighningStorm_bottleDrop");
			break;
		case 2:
			targetIsDeffense = false;
			dropBottle1("fight/HealingWave_bottleDrop");
			break;
		case 3:
			dropBottle1("fight/HealingWave_bottleDrop");
			break;
		case 4:
			dropBottle1("fight/Jump_bottleDrop");
			break;
		default: break;
		}
	}
	
	private void dropBottle1(string rp){
		GameObject effect_bottle= Utl.cloneRes(rp);
		effect_bottle.transform.parent = transform;
		effect_bottle.transform.localPosition = Vector3.zero;
		effect_bottle.transform.localEulerAngles = Vector3.zero;
		effect_bottle.transform.localScale = Vector3.one;
		EffectBase e_Effect_bottle = effect_bottle.GetComponent<EffectBase>();
		e_Effect_bottle.initAndPlay(finishDropBottle1);
	}
	/// <summary>
	/// Destroys the bottle, then runs the first hit at once; the rest follow through Invoke. Only
	/// GID 1 creates effect2, whose finish callback jitters the visuals.
	/// </summary>
	private void finishDropBottle1(object obj){
		NGUITools.Destroy(((EffectBase)obj).gameObject);
		if(mAttr.GID==1){
			doMagicHit1();
			effect1= Utl.cloneRes("fight/LighningStorm_rangeRing");
			effect1.transform.parent = transform;
			effect1.transform.localPosition = Vector3.zero;
			effect1.transform.localEulerAngles = Vector3.zero;
			effect1.transform.localScale = Vector3.one;
			effect2 = Utl.cloneRes("fight/LighningStorm_area_effect");
			effect2.transform.parent = transform;
			effect2.transform.localPosition = Vector3.zero;
			effect2.transform.localEulerAngles = Vector3.zero;
			effect2.transform.localScale = Vector3.one;
			EffectBase e_Effect2 = effect2.GetComponent<EffectBase>();
			e_Effect2.initAndPlay(finisPlayLighningStorm_earea);
		}else if(mAttr.GID==2){
			doMagicHit1();
			effect1= Utl.cloneRes("fight/HealingWave_rangeRing");
			effect1.transform.parent = transform;
			effect1.transform.localPosition = Vector3.zero;
			effect1.transform.localEulerAngles = Vector3.zero;
			effect1.transform.localScale = Vector3.one;
		}else if(mAttr.GID==3){
			doMagicHit2();
			effect1= Utl.cloneRes("fight/Haste_rangeRing");
			effect1.transform.parent = transform;
			effect1.transform.localPosition = Vector3.zero;
			effect1.transform.localEulerAngles = Vector3.zero;
			effect1.transform.localScale = Vector3.one;
		}else if(mAttr.GID==4){
			doMagicHit3();
			effect1= Utl.cloneRes("fight/Jump_rangeRing");
			effect1.transform.parent = transform;
			effect1.transform.localPosition = Vector3.zero;
			effect1.transform.localEulerAngles = Vector3.zero;
			effect1.transform.localScale = Vector3.one;
		}
	}
	/// <summary>
	/// Shifts the area effect and the ring by a random offset within the radius in scene units,
	/// divided by 1.5 and applied to local x and y. The int cast truncates the radius, so 2.7
	/// becomes 2.
	/// </summary>
	private void finisPlayLighningStorm_earea(object obj){
		SScreenShakes.play();
		int radius = (int)(mAttr.RandomRadius/GLVar.ratioOfDis);
		float offsetX = Toolkit.NumEx.NextInt(-radius,radius);
		float offsetZ = Toolkit.NumEx.NextInt(-radius,radius);
		Vector3 v3 = new Vector3(offsetX/1.5f, offsetZ/1.5f,0);
		((EffectBase)obj).transform.localPosition = v3;
		effect1.transform.localPosition = v3;
	}
	
	/// <summary>
	/// Performs numberOfHits passes, then one more call that cleans up. For example, 3 hits at 500
	/// ms give hits at 0, 0.5 and 1.0 s, with cleanup at 1.5 s; Invoke takes seconds, hence the
	/// division by 1000.
	/// </summary>
	private void doMagicHit1(){
		if(numberOfHits<=0){
			if(effect1!=null){
				NGUITools.Destroy(effect1);
				effect1=null;
			}
			if(effect2!=null){
				NGUITools.Destroy(effect2);
				effect2=null;
			}
			NGUITools.Destroy(gameObject);
			return;
		}
		numberOfHits--;
		// RandomRadius is divided by ratioOfDis to convert it to scene units; for example, 300
		// over 100 gives 3. Buildings with isRB take half damage.
		ArrayList units = FPublic.getUnitsInRadius(targetPos,mAttr.RandomRadius/GLVar.ratioOfDis,targetIsDeffense);
		foreach(SFUnit fu in units){
			float hurt = mAttr.Damage;
			if(fu.isBuilding && ((SBuilding)fu).isRB){
				hurt*=0.5f;
			}
			fu.onHurt(null, hurt, true);
			fu.onRelieve();
		}
		Invoke("doMagicHit1", mAttr.TimeBetweenHitsMS/1000f );
	}
	
	private void doMagicHit2(){
		if(numberOfHits<=0){
			if(effect1!=null){
				NGUITools.Destroy(effect1);
				effect1=null;
			}
			NGUITools.Destroy(gameObject);
			return;
		}
		numberOfHits--;
		// Each unit is cast to SFCharacter, so this query with false must return only characters.
		ArrayList units = FPublic.getUnitsInRadius(targetPos,mAttr.RandomRadius/GLVar.ratioOfDis,false);
		foreach(SFUnit fu in units){
			((SFCharacter)fu).setBoost(mAttr.DamageBoostPercent,mAttr.SpeedBoost,mAttr.BoostTimeMS);
		}
		Invoke("doMagicHit2", mAttr.TimeBetweenHitsMS/1000f);
	}
	
	private void doMagicHit3(){
		if(numberOfHits<=0){
			if(effect1!=null){
				NGUITools.Destroy(effect1);
				effect1=null;
			}
			NGUITools.Destroy(gameObject);
			return;
		}
		numberOfHits--;
		ArrayList units = FPublic.getUnitsInRadius(targetPos,mAttr.RandomRadius/GLVar.ratioOfDis,false);
		foreach(SFUnit fu in units){
			// A character that is already at a target other than a wall is skipped; every other
			// character jumps.
			if(fu.target!=null && !fu.target.isWall){
				if(((SFCharacter)fu).isArriveTarget){
					continue;
				}
			}
			((SFCharacter)fu).jumpMagic(mAttr.JumpBoostMS);
		}
		Invoke("doMagicHit3", mAttr.TimeBetweenHitsMS/1000f);
	}
	
}
