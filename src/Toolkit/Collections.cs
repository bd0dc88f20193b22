using System.Collections;

namespace Toolkit
{
	/// <summary>
	/// A set kept as a Hashtable whose keys map to themselves; Add returns the set so calls chain.
	/// </summary>
	public class NewSet : Hashtable
	{
		public static NewSet create()
		{
			return new NewSet();
		}

		public NewSet Add(object o)
		{
			this[o] = o;
			return this;
		}
	}

	public class NewList : ArrayList
	{
	}

	/// <summary>
	/// Values for the {key} placeholders that PStr.a fills.
	/// </summary>
	public class NewMap : Hashtable
	{
	}
}
