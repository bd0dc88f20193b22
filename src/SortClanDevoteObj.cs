/*
 * Ranks alliance members by devote, highest first, then breaks ties by post and then by top, both
 * in ascending order.
 */
using System.Collections;

public class SortClanDevoteObj : IComparer {
	
	public SortClanDevoteObj() {
	
	}
	
	public int Compare(object o1, object o2)
	{
		return Compare((StAllianceMember) o1, (StAllianceMember) o2);	
	}

	
	public int Compare(StAllianceMember o1, StAllianceMember o2)
	{
		if(o1 != null && o2 != null) {
			
			CaseInsensitiveComparer ciComparer = new CaseInsensitiveComparer();

			// The arguments are swapped here to make devote descending; CaseInsensitiveComparer
			// ignores letter case only when both values are strings.
			int res = ciComparer.Compare(o2.devote,o1.devote);
			if(res == 0) {
				res = ciComparer.Compare(o1.post,o2.post);
				if(res == 0) {
					res = ciComparer.Compare(o1.top,o2.top);
				}
			}
			return res;
		}
		// If either member is null, the pair counts as equal.
		return 0;
	}
	
}
