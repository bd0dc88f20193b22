namespace Database {
    using System;
    using System.Collections;
    using Toolkit;
    public class Shield : B2Serial {
        public int ID {
            get { return EnDe.de(_ID); }
            set { _ID = EnDe.en(value); }
        }
        public string Name = string.Empty;
        public string TID = string.Empty;
        public string InfoTID = string.Empty;
        public int TimeH {
            get { return EnDe.de(_TimeH); }
            set { _TimeH = EnDe.en(value); }
        }
        public int Diamonds {
            get { return EnDe.de(_Diamonds); }
            set { _Diamonds = EnDe.en(value); }
        }
        public string IconSWF = string.Empty;
        public string IconExportName = string.Empty;
        public int CooldownS {
            get { return EnDe.de(_CooldownS); }
            set { _CooldownS = EnDe.en(value); }
        }
        public const int _CID = -1819473015;
        private int _ID;
        private int _TimeH;
        private int _Diamonds;
        private int _CooldownS;
        public Shield () {
        }
        public static Shield _G = new Shield ();
        public override void writeObject (B2Output _out) {
            writeInt (_out, this.ID);
            writeString (_out, this.Name);
            writeString (_out, this.TID);
            writeString (_out, this.InfoTID);
            writeInt (_out, this.TimeH);
            writeInt (_out, this.Diamonds);
            writeString (_out, this.IconSWF);
            writeString (_out, this.IconExportName);
            writeInt (_out, this.CooldownS);
        }
        public override void readObject (B2Input _in) {
            this.ID = readInt (_in);
            this.Name = readString (_in);
            this.TID = readString (_in);
            this.InfoTID = readString (_in);
            this.TimeH = readInt (_in);
            this.Diamonds = readInt (_in);
            this.IconSWF = readString (_in);
            this.IconExportName = readString (_in);
            this.CooldownS = readInt (_in);
        }
        public static Shield readInstance (Byte[] _in) {
            return readInstance (new B2Input (_in));
        }
        public static Shield readInstance (System.IO.Stream _in) {
            return readInstance (new B2Input (_in));
        }
        public static Shield readInstance (B2Input _in) {
            var _ret = new Shield ();
            _ret.readObject (_in);
            return _ret;
        }
        #if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_WEBPLAYER
        public new string ToString () {
        #else
        public string ToString () {
        #endif
            return "Shield[ID=" + ID + ", Name=" + this.Name + ", TID=" + this.TID + ", InfoTID=" + this.InfoTID + ", TimeH=" + this.TimeH + ", Diamonds=" + this.Diamonds + ", IconSWF=" + this.IconSWF + ", IconExportName=" + this.IconExportName + ", CooldownS=" + this.CooldownS + "]";
        }
    }
    public class Shields : B2Serial {
        public ArrayList datas;
        public const int _CID = -569088502;
        public Shields () {
        }
        public static Shields _G = new Shields ();
        public override void writeObject (B2Output _out) {
            writeList (_out, this.datas);
        }
        public override void readObject (B2Input _in) {
            this.datas = readList (_in, Shield._G);
        }
        public static Shields readInstance (Byte[] _in) {
            return readInstance (new B2Input (_in));
        }
        public static Shields readInstance (System.IO.Stream _in) {
            return readInstance (new B2Input (_in));
        }
        public static Shields readInstance (B2Input _in) {
            var _ret = new Shields ();
            _ret.readObject (_in);
            return _ret;
        }
        #if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_WEBPLAYER
        public new string ToString () {
        #else
        public string ToString () {
        #endif
            return "Shields[datas=" + this.datas + "]";
        }
    }
    public class Spell : B2Serial {
        public int ID {
            get { return EnDe.de(_ID); }
            set { _ID = EnDe.en(value); }
        }
        public string Name = string.Empty;
        public string TID = string.Empty;
        public int GID {
            get { return EnDe.de(_GID); }
            set { _GID = EnDe.en(value); }
        }
        public int Lvl {
            get { return EnDe.de(_Lvl); }
            set { _Lvl = EnDe.en(value); }
        }
        public string InfoTID = string.Empty;
        public bool DisableProduction = false;
        public int SpellForgeLevel {
            get { return EnDe.de(_SpellForgeLevel); }
            set { _SpellForgeLevel = EnDe.en(value); }
        }
        public int LaboratoryLevel {
            get { return EnDe.de(_LaboratoryLevel); }
            set { _LaboratoryLevel = EnDe.en(value); }
        }
        public string TrainingResource = string.Empty;
        public int TrainingCost {
            get { return EnDe.de(_TrainingCost); }
            set { _TrainingCost = EnDe.en(value); }
        }
        public int HousingSpace {
            get { return EnDe.de(_HousingSpace); }
            set { _HousingSpace = EnDe.en(value); }
        }
        public int TrainingTime {
            get { return EnDe.de(_TrainingTime); }
            set { _TrainingTime = EnDe.en(value); }
        }
        public int DeployTimeMS {
            get { return EnDe.de(_DeployTimeMS); }
            set { _DeployTimeMS = EnDe.en(value); }
        }
        public int ChargingTimeMS {
            get { return EnDe.de(_ChargingTimeMS); }
            set { _ChargingTimeMS = EnDe.en(value); }
        }
        public int HitTimeMS {
            get { return EnDe.de(_HitTimeMS); }
            set { _HitTimeMS = EnDe.en(value); }
        }
        public int UpgradeTimeH {
            get { return EnDe.de(_UpgradeTimeH); }
            set { _UpgradeTimeH = EnDe.en(value); }
        }
        public string UpgradeResource = string.Empty;
        public int UpgradeCost {
            get { return EnDe.de(_UpgradeCost); }
            set { _UpgradeCost = EnDe.en(value); }
        }
        public int RequiredTownHallLevel {
            get { return EnDe.de(_RequiredTownHallLevel); }
            set { _RequiredTownHallLevel = EnDe.en(value); }
        }
        public int BoostTimeMS {
            get { return EnDe.de(_BoostTimeMS); }
            set { _BoostTimeMS = EnDe.en(value); }
        }
        public int SpeedBoost {
            get { return EnDe.de(_SpeedBoost); }
            set { _SpeedBoost = EnDe.en(value); }
        }
        public int SpeedBoost2 {
            get { return EnDe.de(_SpeedBoost2); }
            set { _SpeedBoost2 = EnDe.en(value); }
        }
        public int JumpHousingLimit {
            get { return EnDe.de(_JumpHousingLimit); }
            set { _JumpHousingLimit = EnDe.en(value); }
        }
        public int JumpBoostMS {
            get { return EnDe.de(_JumpBoostMS); }
            set { _JumpBoostMS = EnDe.en(value); }
        }
        public int DamageBoostPercent {
            get { return EnDe.de(_DamageBoostPercent); }
            set { _DamageBoostPercent = EnDe.en(value); }
        }
        public int Damage {
            get { return EnDe.de(_Damage); }
            set { _Damage = EnDe.en(value); }
        }
        public int Radius {
            get { return EnDe.de(_Radius); }
            set { _Radius = EnDe.en(value); }
        }
        public int NumberOfHits {
            get { return EnDe.de(_NumberOfHits); }
            set { _NumberOfHits = EnDe.en(value); }
        }
        public int RandomRadius {
            get { return EnDe.de(_RandomRadius); }
            set { _RandomRadius = EnDe.en(value); }
        }
        public int TimeBetweenHitsMS {
            get { return EnDe.de(_TimeBetweenHitsMS); }
            set { _TimeBetweenHitsMS = EnDe.en(value); }
        }
        public string IconSWF = string.Empty;
        public string IconExportName = string.Empty;
        public string BigPicture = string.Empty;
        public string PreDeployEffect = string.Empty;
        public string DeployEffect = string.Empty;
        public int DeployEffect2Delay {
            get { return EnDe.de(_DeployEffect2Delay); }
            set { _DeployEffect2Delay = EnDe.en(value); }
        }
        public string DeployEffect2 = string.Empty;
        public string ChargingEffect = string.Empty;
        public string HitEffect = string.Empty;
        public bool RandomRadiusAffectsOnlyGfx = false;
        public const int _CID = 80089352;
        private int _ID;
        private int _GID;
        private int _Lvl;
        private int _SpellForgeLevel;
        private int _LaboratoryLevel;
        private int _TrainingCost;
        private int _HousingSpace;
        private int _TrainingTime;
        private int _DeployTimeMS;
        private int _ChargingTimeMS;
        private int _HitTimeMS;
        private int _UpgradeTimeH;
        private int _UpgradeCost;
        private int _RequiredTownHallLevel;
        private int _BoostTimeMS;
        private int _SpeedBoost;
        private int _SpeedBoost2;
        private int _JumpHousingLimit;
        private int _JumpBoostMS;
        private int _DamageBoostPercent;
        private int _Damage;
        private int _Radius;
        private int _NumberOfHits;
        private int _RandomRadius;
        private int _TimeBetweenHitsMS;
        private int _DeployEffect2Delay;
        public Spell () {
        }
        public static Spell _G = new Spell ();
        public override void writeObject (B2Output _out) {
            writeInt (_out, this.ID);
            writeString (_out, this.Name);
            writeString (_out, this.TID);
            writeInt (_out, this.GID);
            writeInt (_out, this.Lvl);
            writeString (_out, this.InfoTID);
            writeBool (_out, this.DisableProduction);
            writeInt (_out, this.SpellForgeLevel);
            writeInt (_out, this.LaboratoryLevel);
            writeString (_out, this.TrainingResource);
            writeInt (_out, this.TrainingCost);
            writeInt (_out, this.HousingSpace);
            writeInt (_out, this.TrainingTime);
            writeInt (_out, this.DeployTimeMS);
            writeInt (_out, this.ChargingTimeMS);
            writeInt (_out, this.HitTimeMS);
            writeInt (_out, this.UpgradeTimeH);
            writeString (_out, this.UpgradeResource);
            writeInt (_out, this.UpgradeCost);
            writeInt (_out, this.RequiredTownHallLevel);
            writeInt (_out, this.BoostTimeMS);
            writeInt (_out, this.SpeedBoost);
            writeInt (_out, this.SpeedBoost2);
            writeInt (_out, this.JumpHousingLimit);
            writeInt (_out, this.JumpBoostMS);
            writeInt (_out, this.DamageBoostPercent);
            writeInt (_out, this.Damage);
            writeInt (_out, this.Radius);
            writeInt (_out, this.NumberOfHits);
            writeInt (_out, this.RandomRadius);
            writeInt (_out, this.TimeBetweenHitsMS);
            writeString (_out, this.IconSWF);
            writeString (_out, this.IconExportName);
            writeString (_out, this.BigPicture);
            writeString (_out, this.PreDeployEffect);
            writeString (_out, this.DeployEffect);
            writeInt (_out, this.DeployEffect2Delay);
            writeString (_out, this.DeployEffect2);
            writeString (_out, this.ChargingEffect);
            writeString (_out, this.HitEffect);
            writeBool (_out, this.RandomRadiusAffectsOnlyGfx);
        }
        public override void readObject (B2Input _in) {
            this.ID = readInt (_in);
            this.Name = readString (_in);
            this.TID = readString (_in);
            this.GID = readInt (_in);
            this.Lvl = readInt (_in);
            this.InfoTID = readString (_in);
            this.DisableProduction = readBool (_in);
            this.SpellForgeLevel = readInt (_in);
            this.LaboratoryLevel = readInt (_in);
            this.TrainingResource = readString (_in);
            this.TrainingCost = readInt (_in);
            this.HousingSpace = readInt (_in);
            this.TrainingTime = readInt (_in);
            this.DeployTimeMS = readInt (_in);
            this.ChargingTimeMS = readInt (_in);
            this.HitTimeMS = readInt (_in);
            this.UpgradeTimeH = readInt (_in);
            this.UpgradeResource = readString (_in);
            this.UpgradeCost = readInt (_in);
            this.RequiredTownHallLevel = readInt (_in);
            this.BoostTimeMS = readInt (_in);
            this.SpeedBoost = readInt (_in);
            this.SpeedBoost2 = readInt (_in);
            this.JumpHousingLimit = readInt (_in);
            this.JumpBoostMS = readInt (_in);
            this.DamageBoostPercent = readInt (_in);
            this.Damage = readInt (_in);
            this.Radius = readInt (_in);
            this.NumberOfHits = readInt (_in);
            this.RandomRadius = readInt (_in);
            this.TimeBetweenHitsMS = readInt (_in);
            this.IconSWF = readString (_in);
            this.IconExportName = readString (_in);
            this.BigPicture = readString (_in);
            this.PreDeployEffect = readString (_in);
            this.DeployEffect = readString (_in);
            this.DeployEffect2Delay = readInt (_in);
            this.DeployEffect2 = readString (_in);
            this.ChargingEffect = readString (_in);
            this.HitEffect = readString (_in);
            this.RandomRadiusAffectsOnlyGfx = readBool (_in);
        }
        public static Spell readInstance (Byte[] _in) {
            return readInstance (new B2Input (_in));
        }
        public static Spell readInstance (System.IO.Stream _in) {
            return readInstance (new B2Input (_in));
        }
        public static Spell readInstance (B2Input _in) {
            var _ret = new Spell ();
            _ret.readObject (_in);
            return _ret;
        }
        #if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_WEBPLAYER
        public new string ToString () {
        #else
        public string ToString () {
        #endif
            return "Spell[ID=" + ID + ", Name=" + this.Name + ", TID=" + this.TID + ", GID=" + this.GID + ", Lvl=" + this.Lvl + ", InfoTID=" + this.InfoTID + ", DisableProduction=" + this.DisableProduction + ", SpellForgeLevel=" + this.SpellForgeLevel + ", LaboratoryLevel=" + this.LaboratoryLevel + ", TrainingResource=" + this.TrainingResource + ", TrainingCost=" + this.TrainingCost + ", HousingSpace=" + this.HousingSpace + ", TrainingTime=" + this.TrainingTime + ", DeployTimeMS=" + this.DeployTimeMS + ", ChargingTimeMS=" + this.ChargingTimeMS + ", HitTimeMS=" + this.HitTimeMS + ", UpgradeTimeH=" + this.UpgradeTimeH + ", UpgradeResource=" + this.UpgradeResource + ", UpgradeCost=" + this.UpgradeCost + ", RequiredTownHallLevel=" + this.RequiredTownHallLevel + ", BoostTimeMS=" + this.BoostTimeMS + ", SpeedBoost=" + this.SpeedBoost + ", SpeedBoost2=" + this.SpeedBoost2 + ", JumpHousingLimit=" + this.JumpHousingLimit + ", JumpBoostMS=" + this.JumpBoostMS + ", DamageBoostPercent=" + this.DamageBoostPercent + ", Damage=" + this.Damage + ", Radius=" + this.Radius + ", NumberOfHits=" + this.NumberOfHits + ", RandomRadius=" + this.RandomRadius + ", TimeBetweenHitsMS=" + this.TimeBetweenHitsMS + ", IconSWF=" + this.IconSWF + ", IconExportName=" + this.IconExportName + ", BigPicture=" + this.BigPicture + ", PreDeployEffect=" + this.PreDeployEffect + ", DeployEffect=" + this.DeployEffect + ", DeployEffect2Delay=" + this.DeployEffect2Delay + ", DeployEffect2=" + this.DeployEffect2 + ", ChargingEffect=" + this.ChargingEffect + ", HitEffect=" + this.HitEffect + ", RandomRadiusAffectsOnlyGfx=" + this.RandomRadiusAffectsOnlyGfx + "]";
        }
    }
    public class Spells : B2Serial {
        public ArrayList datas;
        public const int _CID = -1812197269;
        public Spells () {
        }
        public static Spells _G = new Spells ();
        public override void writeObject (B2Output _out) {
            writeList (_out, this.datas);
        }
        public override void readObject (B2Input _in) {
            this.datas = readList (_in, Spell._G);
        }
        public static Spells readInstance (Byte[] _in) {
            return readInstance (new B2Input (_in));
        }
        public static Spells readInstance (System.IO.Stream _in) {
            return readInstance (new B2Input (_in));
        }
        public static Spells readInstance (B2Input _in) {
            var _ret = new Spells ();
            _ret.readObject (_in);
            return _ret;
        }
        #if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_WEBPLAYER
        public new string ToString () {
        #else
        public string ToString () {
        #endif
            return "Spells[datas=" + this.datas + "]";
        }
    }
    public class Text : B2Serial {
        public int ID {
            get { return EnDe.de(_ID); }
            set { _ID = EnDe.en(value); }
        }
        public string TID = string.Empty;
        public string EN = string.Empty;
        public string CN = string.Empty;
        public const int _CID = 2603341;
        private int _ID;
        public Text () {
        }
        public static Text _G = new Text ();
        public override void writeObject (B2Output _out) {
            writeInt (_out, this.ID);
            writeString (_out, this.TID);
            writeString (_out, this.EN);
            writeString (_out, this.CN);
        }
        public override void readObject (B2Input _in) {
            this.ID = readInt (_in);
            this.TID = readString (_in);
            this.EN = readString (_in);
            this.CN = readString (_in);
        }
        public static Text readInstance (Byte[] _in) {
            return readInstance (new B2Input (_in));
        }
        public static Text readInstance (System.IO.Stream _in) {
            return readInstance (new B2Input (_in));
        }
        public static Text readInstance (B2Input _in) {
            var _ret = new Text ();
            _ret.readObject (_in);
            return _ret;
        }
        #if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_WEBPLAYER
        public new string ToString () {
        #else
        public string ToString () {
        #endif
            return "Text[ID=" + ID + ", TID=" + this.TID + ", EN=" + this.EN + ", CN=" + this.CN + "]";
        }
    }
    public class Texts : B2Serial {
        public ArrayList datas;
        public const int _CID = 80703686;
        public Texts () {
        }
        public static Texts _G = new Texts ();
        public override void writeObject (B2Output _out) {
            writeList (_out, this.datas);
        }
        public override void readObject (B2Input _in) {
            this.datas = readList (_in, Text._G);
        }
        public static Texts readInstance (Byte[] _in) {
            return readInstance (new B2Input (_in));
        }
        public static Texts readInstance (System.IO.Stream _in) {
            return readInstance (new B2Input (_in));
        }
        public static Texts readInstance (B2Input _in) {
            var _ret = new Texts ();
            _ret.readObject (_in);
            return _ret;
        }
        #if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_WEBPLAYER
        public new string ToString () {
        #else
        public string ToString () {
        #endif
            return "Texts[datas=" + this.datas + "]";
        }
    }
}
