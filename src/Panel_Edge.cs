/*
 * Maintains a shared 40-by-40 grid of pooled edge markers around map units, and counts references
 * per cell so that overlapping footprints share one marker. add() borrows or reuses a marker for
 * every cell in the unit's tiled._num square plus a one-cell border. empty() releases the same
 * square, and once a cell's count drops below one it deactivates that marker and returns it to the
 * pool. Both methods keep GLVar.edges and STown.edges in step, so the two must be called with
 * matching position and size for the counts to balance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Database;

public class Panel_Edge : MonoBehaviour {
	public enum Type {
		topLeft=0,
		bottomLeft=1,
		topRight=2,
		bottomRight=3
	}


	public static void add(SMapUnit mapUnit) {
		int p=mapUnit.tiled._num;
		Vector3 anchor=new Vector3(0,756,0);
		int posX = (int)(mapUnit.mapXY.x-1);
		int posY = (int)(mapUnit.mapXY.y-1);
		// The footprint gets a border cell on each side: a unit with _num 3 at mapXY (10,10)
		// covers cells 9 to 13 on both axes, 25 cells in all.
		int max=p+2;
		for(int i = 0; i < max; i++) {
			for(int j = 0; j < max; j++) {
				int ri=posX+i;
				int rj=posY+j;
				// Cells outside 0..39 are skipped, so a unit at the map edge gets a clipped
				// border.
				if(ri<0 || rj<0 || ri>39 || rj>39) {
					continue;
				}
				EdgeObj edgeObj=GLVar.edges[ri,rj];
				if(edgeObj==null) {
					edgeObj=SCfg.self.edgePool.borrowObject();
					if(!STown.edges.Contains(edgeObj)) {
						STown.edges.Add(edgeObj);
					}
					edgeObj.transform.localPosition=Vector3.one;
					UISprite bg=edgeObj.GetComponent<UISprite>();
					if(bg!=null) {
						if(GLVar.currMode==GLVar.Mode.fight || GLVar.currMode==GLVar.Mode.playBack) {
							bg.color=Utl.newColor(156,29,29,100);
						}else {
							bg.color=Utl.newColor(255,255,255,100);
						}
					}
					edgeObj.transform.parent=STown.edgesPanel.transform;
					edgeObj.gameObject.transform.localScale=new Vector3(54,42,0);
					edgeObj.gameObject.transform.localEulerAngles=Vector3.zero;
					edgeObj.transform.localPosition=STown.getByXy(ri,rj)+anchor;
					edgeObj.name=(ri)+"-"+(rj);
					edgeObj.num=1;
					GLVar.edges[ri,rj]=edgeObj;
					NGUITools.SetActive(edgeObj.gameObject,true);
				}else {
					edgeObj.num++;
				}
			}
		}
	}

	/// <summary>
	/// Undoes add() for the same area; it only runs in normal (home) mode, so counts added in other modes are
	/// never decremented here.
	/// </summary>
	public static void empty(Vector2 v2,int size) {
		if(GLVar.currMode!=GLVar.Mode.normal) {
			return;
		}
		size+=2;
		int posX=(int)(v2.x-1);
		int posY=(int)(v2.y-1);
		for(int i=0;i<size;i++) {
			for(int j=0;j<size;j++) {
				int ri=posX+i;
				int rj=posY+j;
				if(ri<0 || rj<0 || ri>39 || rj>39) {
					continue;
				}
				EdgeObj edgeObj=GLVar.edges[ri,rj];
				if(edgeObj!=null) {
					edgeObj.num--;
					if(edgeObj.num<1) {
						edgeObj.num=0;
						NGUITools.SetActive(edgeObj.gameObject,false);
						if(STown.edges.Contains(edgeObj)) {
							STown.edges.Remove(edgeObj);
						}
						SCfg.self.edgePool.returnObject(edgeObj);
						GLVar.edges[ri,rj]=null;
					}else {
						GLVar.edges[ri,rj]=edgeObj;
					}
				}
			}
		}
	}	

}
