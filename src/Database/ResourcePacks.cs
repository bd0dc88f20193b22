namespace Database {
    /// <summary>
    /// Class to represent ResourcePacks.
    /// </summary>
    public class ResourcePacks : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = 1764144620;

        /// <summary>
        /// Vector of ResourcePack.
        /// </summary>
        public System.Collections.ArrayList datas;

        public ResourcePacks() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static ResourcePacks _G = new ResourcePacks();

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // Writes every ResourcePack in datas; datas must not be null.
            Toolkit.B2Serial.writeList(_out, datas);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // ResourcePack._G is the element template that tells readList which record type to
            // read. The result replaces datas.
            datas = Toolkit.B2Serial.readList(_in, ResourcePack._G);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ResourcePacks readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ResourcePacks readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ResourcePacks readInstance(Toolkit.B2Input _in) {
            // Builds a new holder; the static _G instance is unchanged.
            ResourcePacks _r = new ResourcePacks();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "ResourcePacks"
                + "[datas="
                + datas
                + "]";
        }
    }
}
