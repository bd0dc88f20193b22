/*
 * One comparer for several list types: the object overload sends each pair to the typed overload
 * that matches both runtime types. Buildings sort by reservation time, oldest first. Mails, chats
 * and attack mails sort newest first, with ties broken by the higher ID. Ranking users and
 * alliance members sort by top in ascending order.
 */
using System.Collections;

public class SortObj : IComparer {
	
	public SortObj() {
	
	}
	
	public int Compare(object o1, object o2)
	{
		if(o1 is CocService.NMail && o2 is CocService.NMail){return Compare((CocService.NMail) o1, (CocService.NMail) o2);	}
		if(o1 is CocService.NChat && o2 is CocService.NChat){return Compare((CocService.NChat) o1, (CocService.NChat) o2);	}
		if(o1 is StAttackMail && o2 is StAttackMail){return Compare((StAttackMail) o1, (StAttackMail) o2);	}
		if(o1 is CocService.NTopUser && o2 is CocService.NTopUser){return Compare((CocService.NTopUser) o1, (CocService.NTopUser) o2);	}
		if(o1 is CocService.NTopOrderUser && o2 is CocService.NTopOrderUser){return Compare((CocService.NTopOrderUser) o1, (CocService.NTopOrderUser) o2);	}
		if(o1 is StAllianceMember && o2 is StAllianceMember){return Compare((StAllianceMember) o1, (StAllianceMember) o2);	}
		if(o1 is StBuilding  && o2 is StBuilding ){return Compare((StBuilding) o1, (StBuilding) o2);	}
		// Pairs of different or unlisted types count as equal.
		return 0;
	}
	
	
	
	public int Compare(StBuilding o1, StBuilding o2)
	{
		if (o1 != null && o2 != null )
		{
			// Ascending reservateCreateTime, so the earliest reservation comes first; equal times
			// or a null building give 0.
			if(o1.reservateCreateTime > o2.reservateCreateTime)return 1;
			if(o1.reservateCreateTime < o2.reservateCreateTime)return -1;
		}
		return 0;
	}
	
	
	public int Compare(StAttackMail o1, StAttackMail o2)
	{
		if (o1 != null && o2 != null )
		{
			// Newest createTime comes first, and on ties the higher emid comes first; in the
			// remaining cases, including a null argument, the result is 1.
			if(o1.createTime > o2.createTime){return -1;}
			if(o1.createTime < o2.createTime){return 1;}
			if(o1.emid > o2.emid){return -1;}
			return 1;
		}
		return 1;
	}

	
	public int Compare(CocService.NMail o1, CocService.NMail o2)
	{
		if (o1 != null && o2 != null )
		{
			if(o1.createDate > o2.createDate){return -1;}
			if(o1.createDate < o2.createDate){return 1;}
			if(o1.id > o2.id){return -1;}
			return 1;
			
		}
		return 1;
	}
	
	
	public int Compare(CocService.NChat o1, CocService.NChat o2)
	{
		if (o1 != null && o2 != null )
		{
			if(o1.createDate > o2.createDate){return -1;}
			if(o1.createDate < o2.createDate){return 1;}
			if(o1.id > o2.id){return -1;}
			return 1;
			
		}
		return 1;
	}
	
	public int Compare(CocService.NTopUser o1, CocService.NTopUser o2)
	{
		if(o1 != null && o2 != null)
		{
			CaseInsensitiveComparer ciComparer = new CaseInsensitiveComparer();
			// Ascending by top through CaseInsensitiveComparer; a null user makes the pair equal.
			return ciComparer.Compare(o1.top, o2.top);
		}
		return 0;
	}
	
	public int Compare(CocService.NTopOrderUser o1, CocService.NTopOrderUser o2)
	{
		if(o1 != null && o2 != null)
		{
			CaseInsensitiveComparer ciComparer = new CaseInsensitiveComparer();
			return ciComparer.Compare(o1.top, o2.top);
		}
		return 0;
	}
	
	public int Compare(StAllianceMember o1, StAllianceMember o2)
	{
		if(o1 != null && o2 != null)
		{
			CaseInsensitiveComparer ciComparer = new CaseInsensitiveComparer();
			return ciComparer.Compare(o1.top, o2.top);
		}
		return 0;
	}
	
}
