namespace Database {
    /// <summary>
    /// Class to represent Projectile.
    /// </summary>
    public class Projectile : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = 23504393;

        /// <summary>
        /// Projectile Data ID
        /// </summary>
        private int _ID;

        /// <summary>
        /// Projectile Data Name
        /// </summary>
        public string Name = string.Empty;

        /// <summary>
        /// The SWF asset containing the projectile graphics
        /// </summary>
        public string SWF = string.Empty;

        /// <summary>
        /// The export name of the projectile in the SWF
        /// </summary>
        public string ExportName = string.Empty;

        /// <summary>
        /// Attack projectiles have a particle emitter attached to them
        /// </summary>
        public string ParticleEmitter = string.Empty;

        /// <summary>
        /// How fast the projectile travels
        /// </summary>
        private int _Speed;

        /// <summary>
        /// How high to start the attack from
        /// </summary>
        private int _StartHeight;

        /// <summary>
        /// How far to start the attack from the attacker, +x infront, -x behind
        /// </summary>
        private int _StartOffset;

        /// <summary>
        /// Whether the projectile path is an arc or a line
        /// </summary>
        public bool IsBallistic;

        /// <summary>
        /// The SWF asset containing the projectile shadow graphics
        /// </summary>
        public string ShadowSWF = string.Empty;

        /// <summary>
        /// The export name of the projectile in the SWF
        /// </summary>
        public string ShadowExportName = string.Empty;

        /// <summary>
        /// Hit position on the unit can be different randomly
        /// </summary>
        public bool RandomHitPosition;


        public Projectile() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static Projectile _G = new Projectile();

        /// <summary>
        /// Projectile Data ID
        /// </summary>
        public int ID {
            get {
                // The backing field is encoded; the getter decodes it on every access.
                return Toolkit.EnDe.de(_ID);
            }

            set {
                // Encodes the value on every assignment, including the assignments made while
                // reading from the stream.
                _ID = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// How fast the projectile travels
        /// </summary>
        public int Speed {
            get {
                return Toolkit.EnDe.de(_Speed);
            }

            set {
                _Speed = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// How high to start the attack from
        /// </summary>
        public int StartHeight {
            get {
                return Toolkit.EnDe.de(_StartHeight);
            }

            set {
                _StartHeight = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// How far to start the attack from the attacker, +x infront, -x behind
        /// </summary>
        public int StartOffset {
            get {
                return Toolkit.EnDe.de(_StartOffset);
            }

            set {
                _StartOffset = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // This sequence is the record's binary layout: ID, four strings, three ints, a flag,
            // two strings, then a flag. readObject must match it exactly.
            Toolkit.B2Serial.writeInt(_out, ID);
            Toolkit.B2Serial.writeString(_out, Name);
            Toolkit.B2Serial.writeString(_out, SWF);
            Toolkit.B2Serial.writeString(_out, ExportName);
            // ParticleEmitter here is the string field, not the type, because the field name
            // shadows the class name inside this class.
            Toolkit.B2Serial.writeString(_out, ParticleEmitter);
            Toolkit.B2Serial.writeInt(_out, Speed);
            Toolkit.B2Serial.writeInt(_out, StartHeight);
            Toolkit.B2Serial.writeInt(_out, StartOffset);
            Toolkit.B2Serial.writeBool(_out, IsBallistic);
            Toolkit.B2Serial.writeString(_out, ShadowSWF);
            Toolkit.B2Serial.writeString(_out, ShadowExportName);
            Toolkit.B2Serial.writeBool(_out, RandomHitPosition);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Reads in the same order as writeObject; any mismatch shifts every later field.
            ID = Toolkit.B2Serial.readInt(_in);
            Name = Toolkit.B2Serial.readString(_in);
            SWF = Toolkit.B2Serial.readString(_in);
            ExportName = Toolkit.B2Serial.readString(_in);
            // Inside this class, ParticleEmitter refers to the string field rather than the type.
            ParticleEmitter = Toolkit.B2Serial.readString(_in);
            Speed = Toolkit.B2Serial.readInt(_in);
            StartHeight = Toolkit.B2Serial.readInt(_in);
            StartOffset = Toolkit.B2Serial.readInt(_in);
            IsBallistic = Toolkit.B2Serial.readBool(_in);
            ShadowSWF = Toolkit.B2Serial.readString(_in);
            ShadowExportName = Toolkit.B2Serial.readString(_in);
            RandomHitPosition = Toolkit.B2Serial.readBool(_in);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Projectile readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Projectile readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Projectile readInstance(Toolkit.B2Input _in) {
            Projectile _r = new Projectile();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "Projectile"
                + "[ID="
                + ID
                + ", Name="
                + Name
                + ", SWF="
                + SWF
                + ", ExportName="
                + ExportName
                + ", ParticleEmitter="
                + ParticleEmitter
                + ", Speed="
                + Speed
                + ", StartHeight="
                + StartHeight
                + ", StartOffset="
                + StartOffset
                + ", IsBallistic="
                + IsBallistic
                + ", ShadowSWF="
                + ShadowSWF
                + ", ShadowExportName="
                + ShadowExportName
                + ", RandomHitPosition="
                + RandomHitPosition
                + "]";
        }
    }
}
