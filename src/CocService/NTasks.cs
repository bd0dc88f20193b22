/*
 * Carries achievement progress as one list. It is encoded with writeList and decoded with
 * readList, using NTask._G for the elements.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NTask records.
	/// </summary>
	public class NTasks : B2Serial
	{
		public const int _CID = -1981314080;

		public ArrayList tasks;

		/// <summary>
		/// A single instance is shared across the process and created when the type is initialized.
		/// </summary>
		public static NTasks _G = new NTasks();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, tasks);
		}

		public override void readObject(B2Input _in)
		{
			tasks = readList(_in, NTask._G);
		}

		public static NTasks readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTasks readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NTasks readInstance(B2Input _in)
		{
			// Every call returns a new NTasks, and the static _G is never filled.
			NTasks _out = new NTasks();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NTasks[tasks=" + tasks + "]";
		}
	}
}
