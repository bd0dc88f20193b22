namespace Database {
    /// <summary>
    /// Class to represent ResourcePack.
    /// </summary>
    public class ResourcePack : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = -220186777;

        /// <summary>
        /// ResourcePack Data ID
        /// </summary>
        private int _ID;

        /// <summary>
        /// Internal Name for the ResourcePack.
        /// </summary>
        public string Name = string.Empty;

        /// <summary>
        /// Text ID pointing to the ResourcePack Name.
        /// </summary>
        public string TID = string.Empty;

        /// <summary>
        /// Resource contained in this resource pack.
        /// </summary>
        public string Resource = string.Empty;

        /// <summary>
        /// Accumulate capacity percent
        /// </summary>
        private int _CapacityPercentage;

        /// <summary>
        /// SWF File containing the resource pack icon
        /// </summary>
        public string IconSWF = string.Empty;

        /// <summary>
        /// Export name of the MovieClip Containing the icon
        /// </summary>
        public string IconExportName = string.Empty;


        public ResourcePack() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static ResourcePack _G = new ResourcePack();

        /// <summary>
        /// ResourcePack Data ID
        /// </summary>
        public int ID {
            get {
                // Decodes the stored ID on every read.
                return Toolkit.EnDe.de(_ID);
            }

            set {
                _ID = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Accumulate capacity percent
        /// </summary>
        public int CapacityPercentage {
            get {
                // Decodes on read; no percentage range is enforced here.
                return Toolkit.EnDe.de(_CapacityPercentage);
            }

            set {
                // Encodes the value on assignment, including when it is read from the stream.
                _CapacityPercentage = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // The layout is ID, three strings, CapacityPercentage, then two strings. readObject
            // must match this order.
            Toolkit.B2Serial.writeInt(_out, ID);
            Toolkit.B2Serial.writeString(_out, Name);
            Toolkit.B2Serial.writeString(_out, TID);
            // Resource is stored as a string here. Inside this class the name refers to this
            // field, not to the Resource type.
            Toolkit.B2Serial.writeString(_out, Resource);
            Toolkit.B2Serial.writeInt(_out, CapacityPercentage);
            Toolkit.B2Serial.writeString(_out, IconSWF);
            Toolkit.B2Serial.writeString(_out, IconExportName);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Reads in writeObject's order. CapacityPercentage is the only int after ID, so a
            // shift would fail on the type or give a wrong value.
            ID = Toolkit.B2Serial.readInt(_in);
            Name = Toolkit.B2Serial.readString(_in);
            TID = Toolkit.B2Serial.readString(_in);
            Resource = Toolkit.B2Serial.readString(_in);
            CapacityPercentage = Toolkit.B2Serial.readInt(_in);
            IconSWF = Toolkit.B2Serial.readString(_in);
            IconExportName = Toolkit.B2Serial.readString(_in);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ResourcePack readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ResourcePack readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ResourcePack readInstance(Toolkit.B2Input _in) {
            // Fresh instance per read; _G stays empty.
            ResourcePack _r = new ResourcePack();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "ResourcePack"
                + "[ID="
                + ID
                + ", Name="
                + Name
                + ", TID="
                + TID
                + ", Resource="
                + Resource
                + ", CapacityPercentage="
                + CapacityPercentage
                + ", IconSWF="
                + IconSWF
                + ", IconExportName="
                + IconExportName
                + "]";
        }
    }
}
