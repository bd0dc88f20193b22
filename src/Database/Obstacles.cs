namespace Database {
    /// <summary>
    /// Class to represent Obstacles.
    /// </summary>
    public class Obstacles : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = 339066788;

        /// <summary>
        /// Vector of Obstacle.
        /// </summary>
        public System.Collections.ArrayList datas;

        public Obstacles() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static Obstacles _G = new Obstacles();

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // Writes the whole datas list through the shared list writer; nothing here checks for
            // null, so a list must be assigned before writing.
            Toolkit.B2Serial.writeList(_out, datas);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Obstacle._G is passed as the element template for readList; the list is read with
            // that type, and datas is replaced rather than appended to.
            datas = Toolkit.B2Serial.readList(_in, Obstacle._G);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Obstacles readInstance(byte[] _in) {
            // Wraps the byte array in a B2Input and defers to the B2Input overload, so all three
            // entry points share one read path.
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Obstacles readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Obstacles readInstance(Toolkit.B2Input _in) {
            // Each call builds a fresh instance, so the shared _G instance is never filled by
            // reading.
            Obstacles _r = new Obstacles();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            // datas is concatenated as an object, so this shows the list's own string form rather
            // than each element.
            return "Obstacles"
                + "[datas="
                + datas
                + "]";
        }
    }
}
