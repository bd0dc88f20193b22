/*
 * Holds one building-class record of seven values (an ID, Name, TID and four flags) and moves it
 * through a Toolkit.B2Serial stream. Only ID has a private field, filled through Toolkit.EnDe.en
 * on set and read through Toolkit.EnDe.de on get; the strings and bools are public fields.
 * writeObject and readObject must keep the same order: ID, Name, TID, CanBuy, then the three
 * ShopCategory flags. BuildingClasses reads lists of these records by passing the shared _G
 * instance to readList.
 */
namespace Database {
    public class BuildingClasse : Toolkit.B2Serial {
        public const int _CID = -704546335;
        /// <summary>
        /// Holds ID in its EnDe.en form, so read and write it only through the ID property.
        /// </summary>
        private int _ID;
        public bool CanBuy;
        public bool ShopCategoryResource;
        public bool ShopCategoryArmy;
        public bool ShopCategoryDefense;
        public string Name = string.Empty;
        public string TID = string.Empty;
        public BuildingClasse() {
        }
        /// <summary>
        /// BuildingClasses.readObject passes this instance to readList each time it reads a list.
        /// </summary>
        public static BuildingClasse _G = new BuildingClasse();
        public int ID {
            get {
                return Toolkit.EnDe.de(_ID);
            }
            set {
                _ID = Toolkit.EnDe.en(value);
            }
        }
        /// <summary>
        /// Name goes out before TID here, the reverse of Building, where TID comes first;
        /// readObject keeps this same order.
        /// </summary>
        public override void writeObject(Toolkit.B2Output _out) {
            Toolkit.B2Serial.writeInt(_out, ID);
            Toolkit.B2Serial.writeString(_out, Name);
            Toolkit.B2Serial.writeString(_out, TID);
            Toolkit.B2Serial.writeBool(_out, CanBuy);
            Toolkit.B2Serial.writeBool(_out, ShopCategoryResource);
            Toolkit.B2Serial.writeBool(_out, ShopCategoryArmy);
            Toolkit.B2Serial.writeBool(_out, ShopCategoryDefense);
        }
        public override void readObject(Toolkit.B2Input _in) {
            ID = Toolkit.B2Serial.readInt(_in);
            Name = Toolkit.B2Serial.readString(_in);
            TID = Toolkit.B2Serial.readString(_in);
            CanBuy = Toolkit.B2Serial.readBool(_in);
            ShopCategoryResource = Toolkit.B2Serial.readBool(_in);
            ShopCategoryArmy = Toolkit.B2Serial.readBool(_in);
            ShopCategoryDefense = Toolkit.B2Serial.readBool(_in);
        }
        public static BuildingClasse readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }
        public static BuildingClasse readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }
        /// <summary>
        /// Returns a new instance filled by readObject, separate from _G.
        /// </summary>
        public static BuildingClasse readInstance(Toolkit.B2Input _in) {
            BuildingClasse a = new BuildingClasse();
            a.readObject(_in);
            return a;
        }
        /// <summary>
        /// Shows ID through its getter and the flags as True or False, so a new instance prints
        /// CanBuy=False.
        /// </summary>
        public string ToString() {
            return "BuildingClasse[ID=" + ID + ", Name=" + Name + ", TID=" + TID +
                   ", CanBuy=" + CanBuy + ", ShopCategoryResource=" + ShopCategoryResource + ", ShopCategoryArmy=" +
                   ShopCategoryArmy + ", ShopCategoryDefense=" + ShopCategoryDefense + "]";
        }
    }
}
