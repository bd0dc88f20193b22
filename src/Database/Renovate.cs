namespace Database {
    /// <summary>
    /// Class to represent Renovate.
    /// </summary>
    public class Renovate : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = -419552336;

        /// <summary>
        /// Renovate ID
        /// </summary>
        private int _ID;

        /// <summary>
        /// The skill that the player with chance to refresh
        /// </summary>
        private int _skillID;

        /// <summary>
        /// probability of refreshing
        /// </summary>
        private int _probability;

        /// <summary>
        /// The number of times the player is allowed to refresh
        /// </summary>
        private int _number;


        public Renovate() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static Renovate _G = new Renovate();

        /// <summary>
        /// Renovate ID
        /// </summary>
        public int ID {
            get {
                // Decodes the stored ID on every read.
                return Toolkit.EnDe.de(_ID);
            }

            set {
                // Encodes the value; the backing field never holds the plain number.
                _ID = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// The skill that the player with chance to refresh
        /// </summary>
        public int skillID {
            get {
                return Toolkit.EnDe.de(_skillID);
            }

            set {
                _skillID = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// probability of refreshing
        /// </summary>
        public int probability {
            get {
                return Toolkit.EnDe.de(_probability);
            }

            set {
                _probability = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// The number of times the player is allowed to refresh
        /// </summary>
        public int number {
            get {
                return Toolkit.EnDe.de(_number);
            }

            set {
                _number = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // The layout is four ints: ID, skillID, probability, number. Their types match, so a
            // swapped order would still read without error but give wrong values.
            Toolkit.B2Serial.writeInt(_out, ID);
            Toolkit.B2Serial.writeInt(_out, skillID);
            Toolkit.B2Serial.writeInt(_out, probability);
            Toolkit.B2Serial.writeInt(_out, number);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Must mirror writeObject's order; a mismatch here would not fail, it would quietly
            // assign the wrong values.
            ID = Toolkit.B2Serial.readInt(_in);
            skillID = Toolkit.B2Serial.readInt(_in);
            probability = Toolkit.B2Serial.readInt(_in);
            number = Toolkit.B2Serial.readInt(_in);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Renovate readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Renovate readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Renovate readInstance(Toolkit.B2Input _in) {
            // Fresh instance per read; _G stays empty.
            Renovate _r = new Renovate();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "Renovate"
                + "[ID="
                + ID
                + ", skillID="
                + skillID
                + ", probability="
                + probability
                + ", number="
                + number
                + "]";
        }
    }
}
