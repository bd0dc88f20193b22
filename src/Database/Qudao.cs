namespace Database {
    /// <summary>
    /// Class to represent Qudao.
    /// </summary>
    public class Qudao : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = 78389966;

        /// <summary>
        /// ID
        /// </summary>
        private int _ID;

        /// <summary>
        /// NAME
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        /// UUID
        /// </summary>
        public string uuid = string.Empty;

        /// <summary>
        /// URL
        /// </summary>
        public string url = string.Empty;

        /// <summary>
        /// TID
        /// </summary>
        public string TID = string.Empty;

        /// <summary>
        /// InfoTID
        /// </summary>
        public string InfoTID = string.Empty;


        public Qudao() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static Qudao _G = new Qudao();

        /// <summary>
        /// ID
        /// </summary>
        public int ID {
            get {
                // Only the ID is kept encoded; the string fields are stored as they are.
                return Toolkit.EnDe.de(_ID);
            }

            set {
                // Encodes the value on assignment, including when it is read from the stream.
                _ID = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // The layout is ID followed by five strings, in this order; readObject must mirror it.
            Toolkit.B2Serial.writeInt(_out, ID);
            Toolkit.B2Serial.writeString(_out, name);
            Toolkit.B2Serial.writeString(_out, uuid);
            Toolkit.B2Serial.writeString(_out, url);
            Toolkit.B2Serial.writeString(_out, TID);
            Toolkit.B2Serial.writeString(_out, InfoTID);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Reads in writeObject's order; name, uuid, url, TID and InfoTID are positional, so
            // swapping any two silently mixes their values.
            ID = Toolkit.B2Serial.readInt(_in);
            name = Toolkit.B2Serial.readString(_in);
            uuid = Toolkit.B2Serial.readString(_in);
            url = Toolkit.B2Serial.readString(_in);
            TID = Toolkit.B2Serial.readString(_in);
            InfoTID = Toolkit.B2Serial.readString(_in);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Qudao readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Qudao readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Qudao readInstance(Toolkit.B2Input _in) {
            // Fresh instance per read; _G is not filled.
            Qudao _r = new Qudao();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "Qudao"
                + "[ID="
                + ID
                + ", name="
                + name
                + ", uuid="
                + uuid
                + ", url="
                + url
                + ", TID="
                + TID
                + ", InfoTID="
                + InfoTID
                + "]";
        }
    }
}
