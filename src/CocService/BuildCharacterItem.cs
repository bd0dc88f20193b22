/*
 * Encodes one training or cancel entry as four ints followed by a string, in the fixed order
 * buildNum, characterId, currentNum, spendCost, resourceType. readObject consumes them in exactly
 * that order. BuildCharacter reads lists of these entries through BuildCharacterItem._G.
 */
using System.IO;

using Toolkit;

namespace CocService
{
	/// <summary>
	/// Request: one training or cancel entry.
	/// </summary>
	public class BuildCharacterItem : B2Serial
	{
		public const int _CID = -131041746;

		public int buildNum;
		public int characterId;
		public int currentNum;
		public int spendCost;
		/// <summary>
		/// This starts as an empty string, not null, so an item built in code and written without
		/// setting it still carries a string.
		/// </summary>
		public string resourceType = string.Empty;

		/// <summary>
		/// One instance is shared across the whole process, and BuildCharacter passes it to
		/// readList for its items.
		/// </summary>
		public static BuildCharacterItem _G = new BuildCharacterItem();

		public override void writeObject(B2Output _out)
		{
			writeInt(_out, buildNum);
			writeInt(_out, characterId);
			writeInt(_out, currentNum);
			writeInt(_out, spendCost);
			writeString(_out, resourceType);
		}

		public override void readObject(B2Input _in)
		{
			buildNum = readInt(_in);
			characterId = readInt(_in);
			currentNum = readInt(_in);
			spendCost = readInt(_in);
			resourceType = readString(_in);
		}

		public static BuildCharacterItem readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static BuildCharacterItem readInstance(Stream _in)
		{
			return readInstance(new B2Input(_in));
		}

		public static BuildCharacterItem readInstance(B2Input _in)
		{
			BuildCharacterItem _out = new BuildCharacterItem();
			_out.readObject(_in);
			return _out;
		}

		new public string ToString()
		{
			return "BuildCharacterItem[buildNum=" + buildNum + ", characterId=" + characterId
					+ ", currentNum=" + currentNum + ", spendCost=" + spendCost + ", resourceType="
					+ resourceType + "]";
		}
	}
}
