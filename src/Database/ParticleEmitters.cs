namespace Database {
    /// <summary>
    /// Class to represent ParticleEmitters.
    /// </summary>
    public class ParticleEmitters : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = -1146952821;

        /// <summary>
        /// Vector of ParticleEmitter.
        /// </summary>
        public System.Collections.ArrayList datas;

        public ParticleEmitters() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static ParticleEmitters _G = new ParticleEmitters();

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // Writes every ParticleEmitter in datas through the shared list writer; datas must not
            // be null.
            Toolkit.B2Serial.writeList(_out, datas);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // ParticleEmitter._G is the element template that tells readList which record type to
            // read. The result replaces datas.
            datas = Toolkit.B2Serial.readList(_in, ParticleEmitter._G);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ParticleEmitters readInstance(byte[] _in) {
            // Wraps the byte array in a B2Input and defers to the B2Input overload.
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ParticleEmitters readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ParticleEmitters readInstance(Toolkit.B2Input _in) {
            // Builds a fresh list holder each time, so the static _G instance is not changed by
            // reading.
            ParticleEmitters _r = new ParticleEmitters();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            // The list's own string form is shown, not each of its elements.
            return "ParticleEmitters"
                + "[datas="
                + datas
                + "]";
        }
    }
}
