namespace Database {
    /// <summary>
    /// Class to represent Projectiles.
    /// </summary>
    public class Projectiles : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = 728636298;

        /// <summary>
        /// Vector of Projectile.
        /// </summary>
        public System.Collections.ArrayList datas;

        public Projectiles() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static Projectiles _G = new Projectiles();

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // Writes every Projectile in datas; datas must be set before this is called.
            Toolkit.B2Serial.writeList(_out, datas);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Projectile._G serves as the element template for readList; the list that is read
            // replaces datas.
            datas = Toolkit.B2Serial.readList(_in, Projectile._G);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Projectiles readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Projectiles readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Projectiles readInstance(Toolkit.B2Input _in) {
            // A new holder is filled, so _G stays empty.
            Projectiles _r = new Projectiles();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "Projectiles"
                + "[datas="
                + datas
                + "]";
        }
    }
}
