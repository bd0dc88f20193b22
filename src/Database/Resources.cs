namespace Database {
    /// <summary>
    /// Class to represent Resources.
    /// </summary>
    public class Resources : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = 20897285;

        /// <summary>
        /// Vector of Resource.
        /// </summary>
        public System.Collections.ArrayList datas;

        public Resources() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static Resources _G = new Resources();

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // Writes every Resource in datas; datas must be set before writing.
            Toolkit.B2Serial.writeList(_out, datas);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Resource._G is the element template for readList; the list that is read replaces
            // datas.
            datas = Toolkit.B2Serial.readList(_in, Resource._G);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Resources readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Resources readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Resources readInstance(Toolkit.B2Input _in) {
            // Fresh instance per read; _G stays empty.
            Resources _r = new Resources();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "Resources"
                + "[datas="
                + datas
                + "]";
        }
    }
}
