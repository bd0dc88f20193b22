/*
 * Holds a set of known _CID values, the four Data types plus two other numbers; withIn checks
 * membership.
 */
using System;
using Toolkit;

namespace Data
{
	public class GBean
	{
		public GBean ()
		{
		}
		
		public static NewSet CMD = NewSet.create().Add(IntArray._CID).Add(Lev._CID).Add(Level._CID).Add(Levels._CID).Add(2603341).Add(80703686);
		
		public static bool withIn(int tag){
			return CMD.Contains(tag);
		}
	
	
	}

}
