/*
 * Deploys a clan's troops around a marker. init places the clan icon under the town, sets depths
 * and starts deployCharacter. Each deployCharacter call spawns one character and schedules the
 * next call 0.2 s later, walking clanList in order through i and draining each entry's num. Null
 * or empty entries are skipped after a 0.2 s wait. The chain stops when the list runs out or clean
 * cancels it.
 */
using UnityEngine;
using System.Collections;

public class SFUnion : MonoBehaviour {
	/**
	 * -------------------------fields---------------------------------
	 */
	public UISprite 		sprite_icon;	//族队图标
	public SShadow 			sprite_shade; 	//阴影

	
	public void init(Vector3 pos, int icon, ArrayList chList) {
		i = 0;
		currCharacter = null;
		clanList = chList;

		string iconPath = UIOwnerAC.getClanIconImgStr(icon);
		Utl.setSpriteFit(sprite_icon, iconPath);
		transform.parent = STown.self.transform;
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.position = pos;
		
		SDepthManager.setDepth(gameObject);
		SDepthManager.setShadeDepth(sprite_shade);
		deployCharacter();
	}
	
	private ArrayList 	clanList;
	private int 	i;
	private StAttackArmy currCharacter;
	/**
	 * deploy characters
	 */
	public void deployCharacter()
	{
		// Moves to the next entry only when the current one is used up.
		if (currCharacter == null || currCharacter.num <= 0) {
			if(clanList.Count <= i)
				return;
		
			currCharacter = (StAttackArmy)clanList[i];
			i ++;
			if (currCharacter == null || currCharacter.num <= 0) {
				Invoke("deployCharacter", 0.2f);
				return;
			}
		}
		
		currCharacter.num --;
		SFCharacter sf;
		
		// Spawn position gets a random offset between -2 and 2 on x and z (NextInt(-100, 100) /
		// 50).
		float offX = Toolkit.NumEx.NextInt(-100, 100) / 50f;
		float offY = Toolkit.NumEx.NextInt(-100, 100) / 50f;
		Vector3 currPos = transform.position;
		currPos += new Vector3(offX, 0, offY);
		
		sf = FPublic.deployCharacter(currCharacter.dc.Name, currCharacter.lvl, currPos, SCfg.self.battle.offense);
		// Passes lazyTimeMs plus the remaining count, so each copy from the same entry gets a
		// different value.
		sf.setRandom(currCharacter.lazyTimeMs + currCharacter.num);
		SCfg.self.battle.offense.runCharacters.Add(sf);
		
		FPublic.playSound(sf.mAttr.DeployEffect);
		FPublic.someOneJoin(sf);
		
		Invoke("deployCharacter", 0.2f);
	}
	
	public void clean() {
		CancelInvoke("deployCharacter");
	}
}
