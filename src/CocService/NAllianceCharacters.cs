/*
 * Wraps an alliance's donated troops in one list. writeObject emits it with writeList, and
 * readObject rebuilds it with readList, passing NAllianceCharacter._G for the elements.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Container for a list of NAllianceCharacter records.
	/// </summary>
	public class NAllianceCharacters : B2Serial
	{
		public const int _CID = 695679727;

		public ArrayList characters;

		/// <summary>
		/// This static instance is created when the type is initialized and shared across the
		/// process, so any change to its fields is seen by every user of _G.
		/// </summary>
		public static NAllianceCharacters _G = new NAllianceCharacters();

		public override void writeObject(B2Output _out)
		{
			writeList(_out, characters);
		}

		public override void readObject(B2Input _in)
		{
			characters = readList(_in, NAllianceCharacter._G);
		}

		public static NAllianceCharacters readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceCharacters readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static NAllianceCharacters readInstance(B2Input _in)
		{
			NAllianceCharacters _out = new NAllianceCharacters();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "NAllianceCharacters[characters=" + characters + "]";
		}
	}
}
