namespace Database {
    /// <summary>
    /// Class to represent Renovates.
    /// </summary>
    public class Renovates : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = -121220413;

        /// <summary>
        /// Vector of Renovate.
        /// </summary>
        public System.Collections.ArrayList datas;

        public Renovates() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static Renovates _G = new Renovates();

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // Writes all Renovate records in datas; datas must be assigned first.
            Toolkit.B2Serial.writeList(_out, datas);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Renovate._G is the element template for readList; the list that is read replaces
            // datas.
            datas = Toolkit.B2Serial.readList(_in, Renovate._G);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Renovates readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Renovates readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Renovates readInstance(Toolkit.B2Input _in) {
            Renovates _r = new Renovates();
            _r.readObject(_in);
            // Returns a new holder and leaves _G unchanged.
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "Renovates"
                + "[datas="
                + datas
                + "]";
        }
    }
}
