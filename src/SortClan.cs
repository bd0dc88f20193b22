/*
 * Orders mixed clan chat messages, join requests, troop requests and events with the newest first.
 * It reads createDate and id from whichever of the four types each object is; objects of any other
 * type count as date 0 and id 0.
 */
using UnityEngine;
using System.Collections;

public class SortClan : IComparer {

	public SortClan() {
	
	}
	
	public int Compare(object o1, object o2)
	{
		long a1=0;
		long a2=0;
		
		int b1=0;
		int b2=0;
		if(o1 is CocService.NChat){
			CocService.NChat i1 = (CocService.NChat)o1;
			a1 = i1.createDate;
			b1 = i1.id;
		}
		if(o1 is StJoinClanRequst){
			StJoinClanRequst i1 = (StJoinClanRequst)o1;
			a1 = i1.createDate;
			b1 = i1.id;
		}
		if(o1 is StClanRequestTroop){
			StClanRequestTroop i1 = (StClanRequestTroop)o1;
			a1 = i1.createDate;
			b1 = i1.id;
		}
		if(o1 is StClanEvent){
			StClanEvent i1 = (StClanEvent)o1;
			a1 = i1.createDate;
			b1 = i1.id;
		}
		
		if(o2 is CocService.NChat){
			CocService.NChat i2 = (CocService.NChat)o2;
			a2 = i2.createDate;
			b2 = i2.id;
		}
		if(o2 is StJoinClanRequst){
			StJoinClanRequst i2 = (StJoinClanRequst)o2;
			a2 = i2.createDate;
			b2 = i2.id;
		}
		if(o2 is StClanRequestTroop){
			StClanRequestTroop i2 = (StClanRequestTroop)o2;
			a2 = i2.createDate;
			b2 = i2.id;
		}
		if(o2 is StClanEvent){
			StClanEvent i2 = (StClanEvent)o2;
			a2 = i2.createDate;
			b2 = i2.id;
		}
		
		// Later dates sort first, e.g. dates 200 and 100 give -1, so the 200 item comes ahead; on
		// equal dates the higher id comes first, and in every other case the result is 1.
		if(a1 > a2){return -1;}
		if(a1 < a2){return 1;}
		
		if(b1 > b2){return -1;}
		return 1;
	}

	
}
