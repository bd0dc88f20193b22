/*
 * Defines a mission record carrying its build requirements, tutorial display settings and rewards,
 * plus a list wrapper that serializes an ArrayList of missions. writeObject and readObject handle
 * thirty fields in one shared order that differs from the declaration order in one place: ShowMap
 * goes to the stream before TutorialText. Integer fields are properties that keep their value
 * through EnDe.en and decode it with EnDe.de, so the stream and ToString see the decoded numbers.
 * Missions decodes its list by passing Mission._G to readList, and every readInstance overload
 * fills a newly created object.
 */
using System.Collections;
using Toolkit;


#pragma warning disable 219	// Disable lambda variable unused warning
namespace Database
{

	// 任务
	public class Mission : B2Serial
	{
		public const int _CID = -1560864404;
		
		// 任务ID
		public int ID
		{
			get { return EnDe.de(_ID); }
			set { _ID = EnDe.en(value); }
		}
		/// <summary>
		/// Stores the EnDe.en result; reads go through the ID getter so EnDe.de can restore the
		/// number.
		/// </summary>
		private int _ID;
		
		// 任务名称
		public string Name = string.Empty;
		
		// 前设依赖任务
		public string Dependencies = string.Empty;
		
		// 将被弃用
		public bool Deprecated;
		
		// 打开成就（如果完成此任务）
		public bool OpenAchievements;
		
		// 要求建筑
		public string BuildBuilding = string.Empty;
		
		// 要求建筑等级
		public int BuildBuildingLevel
		{
			get { return EnDe.de(_BuildBuildingLevel); }
			set { _BuildBuildingLevel = EnDe.en(value); }
		}
		private int _BuildBuildingLevel;
		
		// 要求数量
		public int BuildBuildingCount
		{
			get { return EnDe.de(_BuildBuildingCount); }
			set { _BuildBuildingCount = EnDe.en(value); }
		}
		private int _BuildBuildingCount;
		
		// NPC辅助
		public string DefendNPC = string.Empty;
		
		// NPC攻击
		public string AttackNPC = string.Empty;
		
		// 允许玩家攻击
		public bool AttackPlayer;
		
		// 开启变更名
		public bool ChangeName;
		
		// 相应时间
		public int Delay
		{
			get { return EnDe.de(_Delay); }
			set { _Delay = EnDe.en(value); }
		}
		private int _Delay;
		
		// 士兵指标
		public int TrainTroops
		{
			get { return EnDe.de(_TrainTroops); }
			set { _TrainTroops = EnDe.en(value); }
		}
		private int _TrainTroops;
		
		// 指导文本
		public string TutorialText = string.Empty;
		
		// 开启映射构述
		public bool ShowMap;
		
		// 指导步骤
		public int TutorialStep
		{
			get { return EnDe.de(_TutorialStep); }
			set { _TutorialStep = EnDe.en(value); }
		}
		private int _TutorialStep;
		
		// 指导短句
		public string TutorialTextBox = string.Empty;
		
		/// <summary>
		/// Serialized between TutorialTextBox and RightAlignTextBox; it starts as an empty string
		/// like the other text fields.
		/// </summary>
		public string SpeechBubble = string.Empty;
		
		// 开启排列
		public bool Darken;
		
		// 排列主目录
		public bool RightAlignTextBox;
		
		// 按钮名称
		public string ButtonText = string.Empty;
		
		// 音乐的指导
		public string TutorialMusic = string.Empty;
		
		// 指导声音
		public string TutorialSound = string.Empty;
		
		// 奖励资源
		public string RewardResource = string.Empty;
		
		// 奖励资源数量
		public int RewardResourceCount
		{
			get { return EnDe.de(_RewardResourceCount); }
			set { _RewardResourceCount = EnDe.en(value); }
		}
		private int _RewardResourceCount;
		
		// 奖励经验
		public int RewardXP
		{
			get { return EnDe.de(_RewardXP); }
			set { _RewardXP = EnDe.en(value); }
		}
		private int _RewardXP;
		
		// 奖励士兵
		public string RewardTroop = string.Empty;
		
		// 奖励士兵数量
		public int RewardTroopCount
		{
			get { return EnDe.de(_RewardTroopCount); }
			set { _RewardTroopCount = EnDe.en(value); }
		}
		private int _RewardTroopCount;
		
		// 处理自定义数据
		public int CustomData
		{
			get { return EnDe.de(_CustomData); }
			set { _CustomData = EnDe.en(value); }
		}
		private int _CustomData;
		
		/// <summary>
		/// The bool fields are declared without initializers, so a new Mission starts with all of
		/// them false until readObject runs.
		/// </summary>
		public Mission()
		{
		}
		
		public static Mission _G = new Mission();
		
		/// <summary>
		/// Thirty values go out here; the stream order is the contract with readObject, not the
		/// order the fields are declared in.
		/// </summary>
		public override void writeObject(B2Output _out)
		{
			writeInt(_out, ID);
			writeString(_out, Name);
			writeString(_out, Dependencies);
			writeBool(_out, Deprecated);
			writeBool(_out, OpenAchievements);
			writeString(_out, BuildBuilding);
			writeInt(_out, BuildBuildingLevel);
			writeInt(_out, BuildBuildingCount);
			writeString(_out, DefendNPC);
			writeString(_out, AttackNPC);
			writeBool(_out, AttackPlayer);
			writeBool(_out, ChangeName);
			writeInt(_out, Delay);
			writeInt(_out, TrainTroops);
			// ShowMap is written before TutorialText even though TutorialText is declared first;
			// readObject keeps the same ShowMap-then-TutorialText order, and both must stay
			// matched.
			writeBool(_out, ShowMap);
			writeString(_out, TutorialText);
			writeInt(_out, TutorialStep);
			writeBool(_out, Darken);
			writeString(_out, TutorialTextBox);
			writeString(_out, SpeechBubble);
			writeBool(_out, RightAlignTextBox);
			writeString(_out, ButtonText);
			writeString(_out, TutorialMusic);
			writeString(_out, TutorialSound);
			writeString(_out, RewardResource);
			writeInt(_out, RewardResourceCount);
			writeInt(_out, RewardXP);
			writeString(_out, RewardTroop);
			writeInt(_out, RewardTroopCount);
			writeInt(_out, CustomData);
		}
		
		/// <summary>
		/// Mirrors writeObject value for value, so a stream from writeObject reads back into the
		/// same thirty fields.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = readInt(_in);
			Name = readString(_in);
			Dependencies = readString(_in);
			Deprecated = readBool(_in);
			OpenAchievements = readBool(_in);
			BuildBuilding = readString(_in);
			BuildBuildingLevel = readInt(_in);
			BuildBuildingCount = readInt(_in);
			DefendNPC = readString(_in);
			AttackNPC = readString(_in);
			AttackPlayer = readBool(_in);
			ChangeName = readBool(_in);
			Delay = readInt(_in);
			TrainTroops = readInt(_in);
			// Read before TutorialText to match the write order; following the declaration order
			// here would read a bool where a string was written.
			ShowMap = readBool(_in);
			TutorialText = readString(_in);
			TutorialStep = readInt(_in);
			Darken = readBool(_in);
			TutorialTextBox = readString(_in);
			SpeechBubble = readString(_in);
			RightAlignTextBox = readBool(_in);
			ButtonText = readString(_in);
			TutorialMusic = readString(_in);
			TutorialSound = readString(_in);
			RewardResource = readString(_in);
			RewardResourceCount = readInt(_in);
			RewardXP = readInt(_in);
			RewardTroop = readString(_in);
			RewardTroopCount = readInt(_in);
			CustomData = readInt(_in);
		}
		
		public static Mission readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Mission readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		/// <summary>
		/// Creates a new Mission for each read instead of reusing _G.
		/// </summary>
		public static Mission readInstance(B2Input _in)
		{
			Mission _e = new Mission();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// Lists all thirty fields in declaration order, so TutorialText appears before ShowMap
			// here even though the stream stores them the other way round.
			return "Mission[" + 
				"ID=" + ID + ", " + 
				"Name=" + Name + ", " + 
				"Dependencies=" + Dependencies + ", " + 
				"Deprecated=" + Deprecated + ", " + 
				"OpenAchievements=" + OpenAchievements + ", " + 
				"BuildBuilding=" + BuildBuilding + ", " + 
				"BuildBuildingLevel=" + BuildBuildingLevel + ", " + 
				"BuildBuildingCount=" + BuildBuildingCount + ", " + 
				"DefendNPC=" + DefendNPC + ", " + 
				"AttackNPC=" + AttackNPC + ", " + 
				"AttackPlayer=" + AttackPlayer + ", " + 
				"ChangeName=" + ChangeName + ", " + 
				"Delay=" + Delay + ", " + 
				"TrainTroops=" + TrainTroops + ", " + 
				"ShowMap=" + ShowMap + ", " + 
				"TutorialText=" + TutorialText + ", " + 
				"TutorialStep=" + TutorialStep + ", " + 
				"Darken=" + Darken + ", " + 
				"TutorialTextBox=" + TutorialTextBox + ", " + 
				"SpeechBubble=" + SpeechBubble + ", " + 
				"RightAlignTextBox=" + RightAlignTextBox + ", " + 
				"ButtonText=" + ButtonText + ", " + 
				"TutorialMusic=" + TutorialMusic + ", " + 
				"TutorialSound=" + TutorialSound + ", " + 
				"RewardResource=" + RewardResource + ", " + 
				"RewardResourceCount=" + RewardResourceCount + ", " + 
				"RewardXP=" + RewardXP + ", " + 
				"RewardTroop=" + RewardTroop + ", " + 
				"RewardTroopCount=" + RewardTroopCount + ", " + 
				"CustomData=" + CustomData + "]";
		}
	}

	// 任务
	public class Missions : B2Serial
	{
		public const int _CID = -1142156153;
		
		/// <summary>
		/// Null until readObject fills it or a caller assigns it.
		/// </summary>
		public System.Collections.ArrayList datas;
		
		public Missions()
		{
		}
		
		public static Missions _G = new Missions();
		
		public override void writeObject(B2Output _out)
		{
			writeList(_out, datas);
		}
		
		public override void readObject(B2Input _in)
		{
			// Each element is decoded with Mission._G passed in, and the previous list, if any, is
			// replaced.
			datas = readList(_in, Mission._G);
		}
		
		public static Missions readInstance(byte[] _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Missions readInstance(System.IO.Stream _in)
		{
			return readInstance(new B2Input(_in));
		}
		
		public static Missions readInstance(B2Input _in)
		{
			Missions _e = new Missions();
			_e.readObject(_in);
			return _e;
		}
		
		public override string ToString()
		{
			// Concatenating the list shows its type name, not each Mission, and a null list leaves
			// "datas=" empty.
			return "Missions[" + 
				"datas=" + datas + "]";
		}
	}
}
