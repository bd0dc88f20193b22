/*
 * Holds one building record of 85 values and moves it to and from a Toolkit.B2Serial stream. The
 * 38 int values sit in private backing fields: setters fill them with Toolkit.EnDe.en and getters
 * read them through Toolkit.EnDe.de. The 16 bools and 31 strings are plain public fields.
 * writeObject sends every value out in one fixed sequence and readObject assigns them back in the
 * same sequence, so the two lists must always change together. The readInstance overloads fill a
 * fresh instance from bytes, a stream or a B2Input, and Buildings passes the shared _G instance to
 * readList when it reads a list of these records.
 */
namespace Database {
    /// <summary>
    /// Extends Toolkit.B2Serial by overriding writeObject and readObject; the static readInstance
    /// helpers and ToString are declared on this class itself.
    /// </summary>
    public class Building : Toolkit.B2Serial {
        /// <summary>
        /// Each class in this folder declares a different _CID value, and none of the code shown
        /// here reads it.
        /// </summary>
        public const int _CID = -1366001964;
        /// <summary>
        /// Every private int field below holds the form returned by Toolkit.EnDe.en, never the
        /// value a caller set. Touch these fields only through the matching property; otherwise
        /// writeObject and ToString will run EnDe.de over a value that never went through EnDe.en.
        /// </summary>
        private int _ID;
        private int _GID;
        private int _Lvl;
        private int _NextLvl;
        private int _BuildTimeD;
        private int _BuildTimeH;
        private int _BuildTimeM;
        private int _BuildCost;
        private int _TownHallLevel;
        private int _Width;
        private int _Height;
        private int _MaxStoredGold;
        private int _MaxStoredElixir;
        private int _MaxStoredDarkElixir;
        /// <summary>
        /// Bools such as Bunker are public fields with no EnDe step: they start false and pass
        /// through writeBool and readBool unchanged.
        /// </summary>
        public bool Bunker;
        private int _HousingSpace;
        private int _ResourcePerHour;
        private int _ResourceMax;
        private int _ResourceIconLimit;
        private int _UnitProduction;
        public bool Hero;
        public bool UpgradesUnits;
        private int _BoostCost;
        private int _Hitpoints;
        private int _RegenTime;
        private int _AttackRange;
        /// <summary>
        /// AltAttackMode, AltAirTargets and AltGroundTargets are separate flags, and nothing in
        /// this class swaps AttackRange for AltAttackRange when AltAttackMode is true.
        /// </summary>
        public bool AltAttackMode;
        private int _AltAttackRange;
        private int _AttackSpeed;
        private int _Damage;
        private int _PreferredTargetDamageMod;
        public bool RandomHitPosition;
        private int _BuildingW;
        private int _BuildingH;
        public bool AirTargets;
        public bool GroundTargets;
        public bool AltAirTargets;
        public bool AltGroundTargets;
        private int _AmmoCount;
        private int _AmmoCost;
        private int _MinAttackRange;
        private int _DamageRadius;
        public bool PushBack;
        public bool WallCornerPieces;
        public bool CanNotSellLast;
        private int _DefenderCharacterLvl;
        private int _DefenderCount;
        private int _DefenderZ;
        private int _DestructionXP;
        public bool Locked;
        public bool Hidden;
        private int _TriggerRadius;
        public bool ForgesSpells;
        public bool IsHeroBarrack;
        /// <summary>
        /// Strings start as string.Empty, so a record built with new Building() and written without
        /// changes emits empty strings rather than nulls for all 31 of them.
        /// </summary>
        public string TID = string.Empty;
        public string Name = string.Empty;
        public string InfoTID = string.Empty;
        public string BuildingClass = string.Empty;
        public string SWF = string.Empty;
        public string ExportName = string.Empty;
        public string ExportName_ios = string.Empty;
        public string ExportNameNpc = string.Empty;
        public string ExportNameConstruction = string.Empty;
        public string BuildResource = string.Empty;
        public string Icon = string.Empty;
        public string ExportNameBuildAnim = string.Empty;
        public string ProducesResource = string.Empty;
        public string PreferredTarget = string.Empty;
        public string DestroyEffect = string.Empty;
        public string AttackEffect = string.Empty;
        public string HitEffect = string.Empty;
        public string Projectile = string.Empty;
        public string ExportNameDamaged = string.Empty;
        public string ExportNameBase = string.Empty;
        public string ExportNameBaseNpc = string.Empty;
        public string AmmoResource = string.Empty;
        public string LoadAmmoEffect = string.Empty;
        public string NoAmmoEffect = string.Empty;
        public string ToggleAttackModeEffect = string.Empty;
        public string PickUpEffect = string.Empty;
        public string PlacingEffect = string.Empty;
        public string DefenderCharacter = string.Empty;
        public string ExportNameTriggered = string.Empty;
        public string AppearEffect = string.Empty;
        public string HeroType = string.Empty;
        /// <summary>
        /// Leaves every field at its default, so each int backing field starts at 0 in stored form
        /// and its property returns EnDe.de(0) until a setter or readObject runs.
        /// </summary>
        public Building() {
        }
        /// <summary>
        /// Created when the type initializes; Buildings.readObject hands this instance to readList,
        /// so replacing it changes what that list read receives.
        /// </summary>
        public static Building _G = new Building();
        /// <summary>
        /// ID is the first value written and read, ahead of TID and Name. The pattern of en on set
        /// and de on get repeats unchanged for all 38 int properties.
        /// </summary>
        public int ID {
            get {
                return Toolkit.EnDe.de(_ID);
            }
            set {
                _ID = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// GID is declared right after ID but travels fourth in the stream, after the TID and Name
        /// strings.
        /// </summary>
        public int GID {
            get {
                return Toolkit.EnDe.de(_GID);
            }
            set {
                _GID = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// Lvl and NextLvl are independent values written back to back, and nothing here checks how
        /// NextLvl relates to Lvl.
        /// </summary>
        public int Lvl {
            get {
                return Toolkit.EnDe.de(_Lvl);
            }
            set {
                _Lvl = Toolkit.EnDe.en(value);
            }
        }
        public int NextLvl {
            get {
                return Toolkit.EnDe.de(_NextLvl);
            }
            set {
                _NextLvl = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// BuildTimeD, BuildTimeH and BuildTimeM stay three separate ints, written one after
        /// another in D, H, M order. This class never combines them into one duration, so any
        /// caller needing a total has to add them up itself.
        /// </summary>
        public int BuildTimeD {
            get {
                return Toolkit.EnDe.de(_BuildTimeD);
            }
            set {
                _BuildTimeD = Toolkit.EnDe.en(value);
            }
        }
        public int BuildTimeH {
            get {
                return Toolkit.EnDe.de(_BuildTimeH);
            }
            set {
                _BuildTimeH = Toolkit.EnDe.en(value);
            }
        }
        public int BuildTimeM {
            get {
                return Toolkit.EnDe.de(_BuildTimeM);
            }
            set {
                _BuildTimeM = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// BuildCost goes out right after the BuildResource string and before TownHallLevel. The
        /// class keeps the number and the resource name side by side without linking them.
        /// </summary>
        public int BuildCost {
            get {
                return Toolkit.EnDe.de(_BuildCost);
            }
            set {
                _BuildCost = Toolkit.EnDe.en(value);
            }
        }
        public int TownHallLevel {
            get {
                return Toolkit.EnDe.de(_TownHallLevel);
            }
            set {
                _TownHallLevel = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// Width and Height are distinct from BuildingW and BuildingH further down: each pair has
        /// its own backing fields and its own stream position. Width and Height follow
        /// TownHallLevel, while BuildingW and BuildingH follow ExportNameDamaged.
        /// </summary>
        public int Width {
            get {
                return Toolkit.EnDe.de(_Width);
            }
            set {
                _Width = Toolkit.EnDe.en(value);
            }
        }
        public int Height {
            get {
                return Toolkit.EnDe.de(_Height);
            }
            set {
                _Height = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// The three MaxStored values form a block of three ints written just before the Bunker
        /// bool.
        /// </summary>
        public int MaxStoredGold {
            get {
                return Toolkit.EnDe.de(_MaxStoredGold);
            }
            set {
                _MaxStoredGold = Toolkit.EnDe.en(value);
            }
        }
        public int MaxStoredElixir {
            get {
                return Toolkit.EnDe.de(_MaxStoredElixir);
            }
            set {
                _MaxStoredElixir = Toolkit.EnDe.en(value);
            }
        }
        public int MaxStoredDarkElixir {
            get {
                return Toolkit.EnDe.de(_MaxStoredDarkElixir);
            }
            set {
                _MaxStoredDarkElixir = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// HousingSpace travels between the Bunker bool and the ProducesResource string.
        /// </summary>
        public int HousingSpace {
            get {
                return Toolkit.EnDe.de(_HousingSpace);
            }
            set {
                _HousingSpace = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// ResourcePerHour, ResourceMax and ResourceIconLimit follow the ProducesResource string,
        /// and no check here keeps ResourcePerHour within ResourceMax.
        /// </summary>
        public int ResourcePerHour {
            get {
                return Toolkit.EnDe.de(_ResourcePerHour);
            }
            set {
                _ResourcePerHour = Toolkit.EnDe.en(value);
            }
        }
        public int ResourceMax {
            get {
                return Toolkit.EnDe.de(_ResourceMax);
            }
            set {
                _ResourceMax = Toolkit.EnDe.en(value);
            }
        }
        public int ResourceIconLimit {
            get {
                return Toolkit.EnDe.de(_ResourceIconLimit);
            }
            set {
                _ResourceIconLimit = Toolkit.EnDe.en(value);
            }
        }
        public int UnitProduction {
            get {
                return Toolkit.EnDe.de(_UnitProduction);
            }
            set {
                _UnitProduction = Toolkit.EnDe.en(value);
            }
        }
        public int BoostCost {
            get {
                return Toolkit.EnDe.de(_BoostCost);
            }
            set {
                _BoostCost = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// Hitpoints and RegenTime are written together, right after BoostCost.
        /// </summary>
        public int Hitpoints {
            get {
                return Toolkit.EnDe.de(_Hitpoints);
            }
            set {
                _Hitpoints = Toolkit.EnDe.en(value);
            }
        }
        public int RegenTime {
            get {
                return Toolkit.EnDe.de(_RegenTime);
            }
            set {
                _RegenTime = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// AttackRange is written before the AltAttackMode bool and AltAttackRange after it, so
        /// inserting a value between them shifts everything that follows.
        /// </summary>
        public int AttackRange {
            get {
                return Toolkit.EnDe.de(_AttackRange);
            }
            set {
                _AttackRange = Toolkit.EnDe.en(value);
            }
        }
        public int AltAttackRange {
            get {
                return Toolkit.EnDe.de(_AltAttackRange);
            }
            set {
                _AltAttackRange = Toolkit.EnDe.en(value);
            }
        }
        public int AttackSpeed {
            get {
                return Toolkit.EnDe.de(_AttackSpeed);
            }
            set {
                _AttackSpeed = Toolkit.EnDe.en(value);
            }
        }
        public int Damage {
            get {
                return Toolkit.EnDe.de(_Damage);
            }
            set {
                _Damage = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// PreferredTargetDamageMod directly follows the PreferredTarget string in the stream, and
        /// this class gives the int no unit or scale.
        /// </summary>
        public int PreferredTargetDamageMod {
            get {
                return Toolkit.EnDe.de(_PreferredTargetDamageMod);
            }
            set {
                _PreferredTargetDamageMod = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// BuildingW and BuildingH are separate from Width and Height and are written as a pair
        /// after ExportNameDamaged.
        /// </summary>
        public int BuildingW {
            get {
                return Toolkit.EnDe.de(_BuildingW);
            }
            set {
                _BuildingW = Toolkit.EnDe.en(value);
            }
        }
        public int BuildingH {
            get {
                return Toolkit.EnDe.de(_BuildingH);
            }
            set {
                _BuildingH = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// The ammo values are split by a string in the stream, in the order AmmoCount,
        /// AmmoResource, AmmoCost.
        /// </summary>
        public int AmmoCount {
            get {
                return Toolkit.EnDe.de(_AmmoCount);
            }
            set {
                _AmmoCount = Toolkit.EnDe.en(value);
            }
        }
        public int AmmoCost {
            get {
                return Toolkit.EnDe.de(_AmmoCost);
            }
            set {
                _AmmoCost = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// MinAttackRange is stored independently of AttackRange, and nothing here keeps it below
        /// AttackRange.
        /// </summary>
        public int MinAttackRange {
            get {
                return Toolkit.EnDe.de(_MinAttackRange);
            }
            set {
                _MinAttackRange = Toolkit.EnDe.en(value);
            }
        }
        public int DamageRadius {
            get {
                return Toolkit.EnDe.de(_DamageRadius);
            }
            set {
                _DamageRadius = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// The three Defender ints follow the DefenderCharacter string, in the order level, count,
        /// Z.
        /// </summary>
        public int DefenderCharacterLvl {
            get {
                return Toolkit.EnDe.de(_DefenderCharacterLvl);
            }
            set {
                _DefenderCharacterLvl = Toolkit.EnDe.en(value);
            }
        }
        public int DefenderCount {
            get {
                return Toolkit.EnDe.de(_DefenderCount);
            }
            set {
                _DefenderCount = Toolkit.EnDe.en(value);
            }
        }
        public int DefenderZ {
            get {
                return Toolkit.EnDe.de(_DefenderZ);
            }
            set {
                _DefenderZ = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// DestructionXP is written after DefenderZ and before the Locked and Hidden bools.
        /// </summary>
        public int DestructionXP {
            get {
                return Toolkit.EnDe.de(_DestructionXP);
            }
            set {
                _DestructionXP = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// TriggerRadius is the last int in the record, sitting between the Hidden bool and the
        /// ExportNameTriggered string.
        /// </summary>
        public int TriggerRadius {
            get {
                return Toolkit.EnDe.de(_TriggerRadius);
            }
            set {
                _TriggerRadius = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// Writes the 85 values in a fixed order that readObject mirrors line for line. Ints go
        /// through the properties, so the stream gets the EnDe.de result of each backing field, not
        /// its stored form. Adding, removing or reordering a line here without the same change in
        /// readObject misaligns every value read after that point; a string could then be read
        /// where an int was written.
        /// </summary>
        public override void writeObject(Toolkit.B2Output _out) {
            // The record opens with ID, TID and Name, followed by GID, Lvl and NextLvl.
            Toolkit.B2Serial.writeInt(_out, ID);
            Toolkit.B2Serial.writeString(_out, TID);
            Toolkit.B2Serial.writeString(_out, Name);
            Toolkit.B2Serial.writeInt(_out, GID);
            Toolkit.B2Serial.writeInt(_out, Lvl);
            Toolkit.B2Serial.writeInt(_out, NextLvl);
            Toolkit.B2Serial.writeString(_out, InfoTID);
            Toolkit.B2Serial.writeString(_out, BuildingClass);
            Toolkit.B2Serial.writeString(_out, SWF);
            Toolkit.B2Serial.writeString(_out, ExportName);
            Toolkit.B2Serial.writeString(_out, ExportName_ios);
            Toolkit.B2Serial.writeString(_out, ExportNameNpc);
            Toolkit.B2Serial.writeString(_out, ExportNameConstruction);
            Toolkit.B2Serial.writeInt(_out, BuildTimeD);
            Toolkit.B2Serial.writeInt(_out, BuildTimeH);
            Toolkit.B2Serial.writeInt(_out, BuildTimeM);
            Toolkit.B2Serial.writeString(_out, BuildResource);
            Toolkit.B2Serial.writeInt(_out, BuildCost);
            Toolkit.B2Serial.writeInt(_out, TownHallLevel);
            Toolkit.B2Serial.writeInt(_out, Width);
            Toolkit.B2Serial.writeInt(_out, Height);
            Toolkit.B2Serial.writeString(_out, Icon);
            Toolkit.B2Serial.writeString(_out, ExportNameBuildAnim);
            Toolkit.B2Serial.writeInt(_out, MaxStoredGold);
            Toolkit.B2Serial.writeInt(_out, MaxStoredElixir);
            Toolkit.B2Serial.writeInt(_out, MaxStoredDarkElixir);
            // Bunker is the first bool in the record and the 27th value written.
            Toolkit.B2Serial.writeBool(_out, Bunker);
            Toolkit.B2Serial.writeInt(_out, HousingSpace);
            Toolkit.B2Serial.writeString(_out, ProducesResource);
            Toolkit.B2Serial.writeInt(_out, ResourcePerHour);
            Toolkit.B2Serial.writeInt(_out, ResourceMax);
            Toolkit.B2Serial.writeInt(_out, ResourceIconLimit);
            Toolkit.B2Serial.writeInt(_out, UnitProduction);
            Toolkit.B2Serial.writeBool(_out, Hero);
            Toolkit.B2Serial.writeBool(_out, UpgradesUnits);
            Toolkit.B2Serial.writeInt(_out, BoostCost);
            Toolkit.B2Serial.writeInt(_out, Hitpoints);
            Toolkit.B2Serial.writeInt(_out, RegenTime);
            Toolkit.B2Serial.writeInt(_out, AttackRange);
            Toolkit.B2Serial.writeBool(_out, AltAttackMode);
            Toolkit.B2Serial.writeInt(_out, AltAttackRange);
            Toolkit.B2Serial.writeInt(_out, AttackSpeed);
            Toolkit.B2Serial.writeInt(_out, Damage);
            Toolkit.B2Serial.writeString(_out, PreferredTarget);
            Toolkit.B2Serial.writeInt(_out, PreferredTargetDamageMod);
            Toolkit.B2Serial.writeBool(_out, RandomHitPosition);
            Toolkit.B2Serial.writeString(_out, DestroyEffect);
            Toolkit.B2Serial.writeString(_out, AttackEffect);
            Toolkit.B2Serial.writeString(_out, HitEffect);
            Toolkit.B2Serial.writeString(_out, Projectile);
            Toolkit.B2Serial.writeString(_out, ExportNameDamaged);
            Toolkit.B2Serial.writeInt(_out, BuildingW);
            Toolkit.B2Serial.writeInt(_out, BuildingH);
            Toolkit.B2Serial.writeString(_out, ExportNameBase);
            Toolkit.B2Serial.writeString(_out, ExportNameBaseNpc);
            // The four targeting bools go out as one run: AirTargets, GroundTargets, then the Alt
            // pair in the same order.
            Toolkit.B2Serial.writeBool(_out, AirTargets);
            Toolkit.B2Serial.writeBool(_out, GroundTargets);
            Toolkit.B2Serial.writeBool(_out, AltAirTargets);
            Toolkit.B2Serial.writeBool(_out, AltGroundTargets);
            Toolkit.B2Serial.writeInt(_out, AmmoCount);
            Toolkit.B2Serial.writeString(_out, AmmoResource);
            Toolkit.B2Serial.writeInt(_out, AmmoCost);
            Toolkit.B2Serial.writeInt(_out, MinAttackRange);
            Toolkit.B2Serial.writeInt(_out, DamageRadius);
            Toolkit.B2Serial.writeBool(_out, PushBack);
            Toolkit.B2Serial.writeBool(_out, WallCornerPieces);
            Toolkit.B2Serial.writeString(_out, LoadAmmoEffect);
            Toolkit.B2Serial.writeString(_out, NoAmmoEffect);
            Toolkit.B2Serial.writeString(_out, ToggleAttackModeEffect);
            Toolkit.B2Serial.writeString(_out, PickUpEffect);
            Toolkit.B2Serial.writeString(_out, PlacingEffect);
            Toolkit.B2Serial.writeBool(_out, CanNotSellLast);
            Toolkit.B2Serial.writeString(_out, DefenderCharacter);
            Toolkit.B2Serial.writeInt(_out, DefenderCharacterLvl);
            Toolkit.B2Serial.writeInt(_out, DefenderCount);
            Toolkit.B2Serial.writeInt(_out, DefenderZ);
            Toolkit.B2Serial.writeInt(_out, DestructionXP);
            Toolkit.B2Serial.writeBool(_out, Locked);
            Toolkit.B2Serial.writeBool(_out, Hidden);
            Toolkit.B2Serial.writeInt(_out, TriggerRadius);
            Toolkit.B2Serial.writeString(_out, ExportNameTriggered);
            Toolkit.B2Serial.writeString(_out, AppearEffect);
            Toolkit.B2Serial.writeBool(_out, ForgesSpells);
            Toolkit.B2Serial.writeBool(_out, IsHeroBarrack);
            // HeroType is the 85th and last value, so a new value appended to the record belongs
            // after this line and after its match at the end of readObject.
            Toolkit.B2Serial.writeString(_out, HeroType);
        }
        /// <summary>
        /// Reads the same 85 values in writeObject's order and assigns each through its property or
        /// field, so ints pass through EnDe.en on their way into the backing fields. It overwrites
        /// this instance in place, one field at a time. If a read throws partway, the fields before
        /// that point already hold new data and the rest keep their old values.
        /// </summary>
        public override void readObject(Toolkit.B2Input _in) {
            ID = Toolkit.B2Serial.readInt(_in);
            TID = Toolkit.B2Serial.readString(_in);
            Name = Toolkit.B2Serial.readString(_in);
            GID = Toolkit.B2Serial.readInt(_in);
            Lvl = Toolkit.B2Serial.readInt(_in);
            NextLvl = Toolkit.B2Serial.readInt(_in);
            InfoTID = Toolkit.B2Serial.readString(_in);
            BuildingClass = Toolkit.B2Serial.readString(_in);
            SWF = Toolkit.B2Serial.readString(_in);
            ExportName = Toolkit.B2Serial.readString(_in);
            ExportName_ios = Toolkit.B2Serial.readString(_in);
            ExportNameNpc = Toolkit.B2Serial.readString(_in);
            ExportNameConstruction = Toolkit.B2Serial.readString(_in);
            BuildTimeD = Toolkit.B2Serial.readInt(_in);
            BuildTimeH = Toolkit.B2Serial.readInt(_in);
            BuildTimeM = Toolkit.B2Serial.readInt(_in);
            BuildResource = Toolkit.B2Serial.readString(_in);
            BuildCost = Toolkit.B2Serial.readInt(_in);
            TownHallLevel = Toolkit.B2Serial.readInt(_in);
            Width = Toolkit.B2Serial.readInt(_in);
            Height = Toolkit.B2Serial.readInt(_in);
            Icon = Toolkit.B2Serial.readString(_in);
            ExportNameBuildAnim = Toolkit.B2Serial.readString(_in);
            MaxStoredGold = Toolkit.B2Serial.readInt(_in);
            MaxStoredElixir = Toolkit.B2Serial.readInt(_in);
            MaxStoredDarkElixir = Toolkit.B2Serial.readInt(_in);
            Bunker = Toolkit.B2Serial.readBool(_in);
            HousingSpace = Toolkit.B2Serial.readInt(_in);
            ProducesResource = Toolkit.B2Serial.readString(_in);
            ResourcePerHour = Toolkit.B2Serial.readInt(_in);
            ResourceMax = Toolkit.B2Serial.readInt(_in);
            ResourceIconLimit = Toolkit.B2Serial.readInt(_in);
            UnitProduction = Toolkit.B2Serial.readInt(_in);
            Hero = Toolkit.B2Serial.readBool(_in);
            UpgradesUnits = Toolkit.B2Serial.readBool(_in);
            BoostCost = Toolkit.B2Serial.readInt(_in);
            Hitpoints = Toolkit.B2Serial.readInt(_in);
            RegenTime = Toolkit.B2Serial.readInt(_in);
            AttackRange = Toolkit.B2Serial.readInt(_in);
            AltAttackMode = Toolkit.B2Serial.readBool(_in);
            AltAttackRange = Toolkit.B2Serial.readInt(_in);
            AttackSpeed = Toolkit.B2Serial.readInt(_in);
            Damage = Toolkit.B2Serial.readInt(_in);
            PreferredTarget = Toolkit.B2Serial.readString(_in);
            PreferredTargetDamageMod = Toolkit.B2Serial.readInt(_in);
            RandomHitPosition = Toolkit.B2Serial.readBool(_in);
            DestroyEffect = Toolkit.B2Serial.readString(_in);
            AttackEffect = Toolkit.B2Serial.readString(_in);
            HitEffect = Toolkit.B2Serial.readString(_in);
            Projectile = Toolkit.B2Serial.readString(_in);
            ExportNameDamaged = Toolkit.B2Serial.readString(_in);
            BuildingW = Toolkit.B2Serial.readInt(_in);
            BuildingH = Toolkit.B2Serial.readInt(_in);
            ExportNameBase = Toolkit.B2Serial.readString(_in);
            ExportNameBaseNpc = Toolkit.B2Serial.readString(_in);
            AirTargets = Toolkit.B2Serial.readBool(_in);
            GroundTargets = Toolkit.B2Serial.readBool(_in);
            AltAirTargets = Toolkit.B2Serial.readBool(_in);
            AltGroundTargets = Toolkit.B2Serial.readBool(_in);
            AmmoCount = Toolkit.B2Serial.readInt(_in);
            AmmoResource = Toolkit.B2Serial.readString(_in);
            AmmoCost = Toolkit.B2Serial.readInt(_in);
            MinAttackRange = Toolkit.B2Serial.readInt(_in);
            DamageRadius = Toolkit.B2Serial.readInt(_in);
            PushBack = Toolkit.B2Serial.readBool(_in);
            WallCornerPieces = Toolkit.B2Serial.readBool(_in);
            LoadAmmoEffect = Toolkit.B2Serial.readString(_in);
            NoAmmoEffect = Toolkit.B2Serial.readString(_in);
            ToggleAttackModeEffect = Toolkit.B2Serial.readString(_in);
            PickUpEffect = Toolkit.B2Serial.readString(_in);
            PlacingEffect = Toolkit.B2Serial.readString(_in);
            CanNotSellLast = Toolkit.B2Serial.readBool(_in);
            DefenderCharacter = Toolkit.B2Serial.readString(_in);
            DefenderCharacterLvl = Toolkit.B2Serial.readInt(_in);
            DefenderCount = Toolkit.B2Serial.readInt(_in);
            DefenderZ = Toolkit.B2Serial.readInt(_in);
            DestructionXP = Toolkit.B2Serial.readInt(_in);
            Locked = Toolkit.B2Serial.readBool(_in);
            Hidden = Toolkit.B2Serial.readBool(_in);
            TriggerRadius = Toolkit.B2Serial.readInt(_in);
            ExportNameTriggered = Toolkit.B2Serial.readString(_in);
            AppearEffect = Toolkit.B2Serial.readString(_in);
            ForgesSpells = Toolkit.B2Serial.readBool(_in);
            IsHeroBarrack = Toolkit.B2Serial.readBool(_in);
            HeroType = Toolkit.B2Serial.readString(_in);
        }
        /// <summary>
        /// Wraps the byte array in a new B2Input and defers to the B2Input overload.
        /// </summary>
        public static Building readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }
        /// <summary>
        /// Wraps the stream in a new B2Input and defers to the B2Input overload.
        /// </summary>
        public static Building readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }
        /// <summary>
        /// Builds a new Building and runs readObject on it, so the result never shares field state
        /// with _G or any existing instance.
        /// </summary>
        public static Building readInstance(Toolkit.B2Input _in) {
            Building a = new Building();
            a.readObject(_in);
            return a;
        }
        /// <summary>
        /// Builds one line of name=value pairs in the same order as the stream, reading ints
        /// through their getters and printing bools as True or False. For a new Building the string
        /// parts show nothing after the equals sign, as in TID=, Name=.
        /// </summary>
        public string ToString() {
            return "Building[ID=" + ID + ", TID=" + TID + ", Name=" + Name + ", GID=" + GID +
                   ", Lvl=" + Lvl + ", NextLvl=" + NextLvl + ", InfoTID=" + InfoTID + ", BuildingClass=" +
                   BuildingClass + ", SWF=" + SWF + ", ExportName=" + ExportName + ", ExportName_ios=" +
                   ExportName_ios + ", ExportNameNpc=" + ExportNameNpc + ", ExportNameConstruction=" +
                   ExportNameConstruction + ", BuildTimeD=" + BuildTimeD + ", BuildTimeH=" + BuildTimeH +
                   ", BuildTimeM=" + BuildTimeM + ", BuildResource=" + BuildResource + ", BuildCost=" + BuildCost +
                   ", TownHallLevel=" + TownHallLevel + ", Width=" + Width + ", Height=" + Height + ", Icon=" + Icon +
                   ", ExportNameBuildAnim=" + ExportNameBuildAnim + ", MaxStoredGold=" + MaxStoredGold +
                   ", MaxStoredElixir=" + MaxStoredElixir + ", MaxStoredDarkElixir=" + MaxStoredDarkElixir +
                   ", Bunker=" + Bunker + ", HousingSpace=" + HousingSpace + ", ProducesResource=" + ProducesResource +
                   ", ResourcePerHour=" + ResourcePerHour + ", ResourceMax=" + ResourceMax + ", ResourceIconLimit=" +
                   ResourceIconLimit + ", UnitProduction=" + UnitProduction + ", Hero=" + Hero + ", UpgradesUnits=" +
                   UpgradesUnits + ", BoostCost=" + BoostCost + ", Hitpoints=" + Hitpoints + ", RegenTime=" + RegenTime +
                   ", AttackRange=" + AttackRange + ", AltAttackMode=" + AltAttackMode + ", AltAttackRange=" +
                   AltAttackRange + ", AttackSpeed=" + AttackSpeed + ", Damage=" + Damage + ", PreferredTarget=" +
                   PreferredTarget + ", PreferredTargetDamageMod=" + PreferredTargetDamageMod + ", RandomHitPosition=" +
                   RandomHitPosition + ", DestroyEffect=" + DestroyEffect + ", AttackEffect=" + AttackEffect +
                   ", HitEffect=" + HitEffect + ", Projectile=" + Projectile + ", ExportNameDamaged=" +
                   ExportNameDamaged + ", BuildingW=" + BuildingW + ", BuildingH=" + BuildingH + ", ExportNameBase=" +
                   ExportNameBase + ", ExportNameBaseNpc=" + ExportNameBaseNpc + ", AirTargets=" + AirTargets +
                   ", GroundTargets=" + GroundTargets + ", AltAirTargets=" + AltAirTargets + ", AltGroundTargets=" +
                   AltGroundTargets + ", AmmoCount=" + AmmoCount + ", AmmoResource=" + AmmoResource + ", AmmoCost=" +
                   AmmoCost + ", MinAttackRange=" + MinAttackRange + ", DamageRadius=" + DamageRadius + ", PushBack=" +
                   PushBack + ", WallCornerPieces=" + WallCornerPieces + ", LoadAmmoEffect=" + LoadAmmoEffect +
                   ", NoAmmoEffect=" + NoAmmoEffect + ", ToggleAttackModeEffect=" + ToggleAttackModeEffect +
                   ", PickUpEffect=" + PickUpEffect + ", PlacingEffect=" + PlacingEffect + ", CanNotSellLast=" +
                   CanNotSellLast + ", DefenderCharacter=" + DefenderCharacter + ", DefenderCharacterLvl=" +
                   DefenderCharacterLvl + ", DefenderCount=" + DefenderCount + ", DefenderZ=" + DefenderZ +
                   ", DestructionXP=" + DestructionXP + ", Locked=" + Locked + ", Hidden=" + Hidden + ", TriggerRadius=" +
                   TriggerRadius + ", ExportNameTriggered=" + ExportNameTriggered + ", AppearEffect=" + AppearEffect +
                   ", ForgesSpells=" + ForgesSpells + ", IsHeroBarrack=" + IsHeroBarrack + ", HeroType=" + HeroType +
                   "]";
        }
    }
}
