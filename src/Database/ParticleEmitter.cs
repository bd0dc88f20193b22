namespace Database {
    /// <summary>
    /// Class to represent ParticleEmitter.
    /// </summary>
    public class ParticleEmitter : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = 1902664168;

        /// <summary>
        /// Particle Emitter ID
        /// </summary>
        private int _ID;

        /// <summary>
        /// Name of the Particle Emitter
        /// </summary>
        public string Name = string.Empty;

        /// <summary>
        /// Particles to emit
        /// </summary>
        private int _ParticleCount;

        /// <summary>
        /// Seconds for emission
        /// </summary>
        private int _EmissionTime;

        /// <summary>
        /// Minimum lifetime
        /// </summary>
        private int _MinLife;

        /// <summary>
        /// Maximum lifetime
        /// </summary>
        private int _MaxLife;

        /// <summary>
        /// Minimum horizontal emission angle
        /// </summary>
        private int _MinHorizAngle;

        /// <summary>
        /// Maximum horizontal emission angle
        /// </summary>
        private int _MaxHorizAngle;

        /// <summary>
        /// Minimum vertical emission angle
        /// </summary>
        private int _MinVertAngle;

        /// <summary>
        /// Maximum vertical emission angle
        /// </summary>
        private int _MaxVertAngle;

        /// <summary>
        /// Minimum speed
        /// </summary>
        private int _MinSpeed;

        /// <summary>
        /// Maximum speed
        /// </summary>
        private int _MaxSpeed;

        /// <summary>
        /// StartZ
        /// </summary>
        private int _StartZ;

        /// <summary>
        /// The rate at which the particles fall to the ground.  Positive numbers will cause them to fall down, negative numbers to rise up
        /// </summary>
        private int _Gravity;

        /// <summary>
        /// Defines how much to what level particles emitted from a moving object inherit this objects speed
        /// </summary>
        private int _Inertia;

        /// <summary>
        /// Scale of the particle at the start
        /// </summary>
        private int _StartScale;

        /// <summary>
        /// Scale of the particle at the end
        /// </summary>
        private int _EndScale;

        /// <summary>
        /// Minimum rotation
        /// </summary>
        private int _MinRotate;

        /// <summary>
        /// Maxmimum rotation
        /// </summary>
        private int _MaxRotate;

        /// <summary>
        /// Seconds to fade out for the fadeout on the entire particle system
        /// </summary>
        private int _FadeOutTime;

        /// <summary>
        /// Radius around object that they start emitting in
        /// </summary>
        private int _StartRadius;

        public bool ScaleTimeline;

        public bool OrientToMovement;

        public bool OrientToParent;

        public bool BounceFromGround;

        public bool AdditiveBlend;

        /// <summary>
        /// Name of the SWFAsset containing the particle to emit
        /// </summary>
        public string ParticleSwf = string.Empty;

        /// <summary>
        /// Name of the particle movieclip Export Name
        /// </summary>
        public string ParticleExportName = string.Empty;


        public ParticleEmitter() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static ParticleEmitter _G = new ParticleEmitter();

        /// <summary>
        /// Particle Emitter ID
        /// </summary>
        public int ID {
            get {
                // The backing field holds the encoded form; every read goes through EnDe.de, so
                // never read _ID directly.
                return Toolkit.EnDe.de(_ID);
            }

            set {
                // Stores the encoded form. Code that sets the backing field directly must encode
                // it the same way, or the getter returns a wrong value.
                _ID = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Particles to emit
        /// </summary>
        public int ParticleCount {
            get {
                return Toolkit.EnDe.de(_ParticleCount);
            }

            set {
                _ParticleCount = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Seconds for emission
        /// </summary>
        public int EmissionTime {
            get {
                return Toolkit.EnDe.de(_EmissionTime);
            }

            set {
                _EmissionTime = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Minimum lifetime
        /// </summary>
        public int MinLife {
            get {
                return Toolkit.EnDe.de(_MinLife);
            }

            set {
                _MinLife = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Maximum lifetime
        /// </summary>
        public int MaxLife {
            get {
                return Toolkit.EnDe.de(_MaxLife);
            }

            set {
                _MaxLife = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Minimum horizontal emission angle
        /// </summary>
        public int MinHorizAngle {
            get {
                return Toolkit.EnDe.de(_MinHorizAngle);
            }

            set {
                _MinHorizAngle = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Maximum horizontal emission angle
        /// </summary>
        public int MaxHorizAngle {
            get {
                return Toolkit.EnDe.de(_MaxHorizAngle);
            }

            set {
                _MaxHorizAngle = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Minimum vertical emission angle
        /// </summary>
        public int MinVertAngle {
            get {
                return Toolkit.EnDe.de(_MinVertAngle);
            }

            set {
                _MinVertAngle = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Maximum vertical emission angle
        /// </summary>
        public int MaxVertAngle {
            get {
                return Toolkit.EnDe.de(_MaxVertAngle);
            }

            set {
                _MaxVertAngle = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Minimum speed
        /// </summary>
        public int MinSpeed {
            get {
                return Toolkit.EnDe.de(_MinSpeed);
            }

            set {
                _MinSpeed = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Maximum speed
        /// </summary>
        public int MaxSpeed {
            get {
                return Toolkit.EnDe.de(_MaxSpeed);
            }

            set {
                _MaxSpeed = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// StartZ
        /// </summary>
        public int StartZ {
            get {
                return Toolkit.EnDe.de(_StartZ);
            }

            set {
                _StartZ = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// The rate at which the particles fall to the ground.  Positive numbers will cause them to fall down, negative numbers to rise up
        /// </summary>
        public int Gravity {
            get {
                return Toolkit.EnDe.de(_Gravity);
            }

            set {
                _Gravity = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Defines how much to what level particles emitted from a moving object inherit this objects speed
        /// </summary>
        public int Inertia {
            get {
                return Toolkit.EnDe.de(_Inertia);
            }

            set {
                _Inertia = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Scale of the particle at the start
        /// </summary>
        public int StartScale {
            get {
                return Toolkit.EnDe.de(_StartScale);
            }

            set {
                _StartScale = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Scale of the particle at the end
        /// </summary>
        public int EndScale {
            get {
                return Toolkit.EnDe.de(_EndScale);
            }

            set {
                _EndScale = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Minimum rotation
        /// </summary>
        public int MinRotate {
            get {
                return Toolkit.EnDe.de(_MinRotate);
            }

            set {
                _MinRotate = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Maxmimum rotation
        /// </summary>
        public int MaxRotate {
            get {
                return Toolkit.EnDe.de(_MaxRotate);
            }

            set {
                _MaxRotate = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Seconds to fade out for the fadeout on the entire particle system
        /// </summary>
        public int FadeOutTime {
            get {
                return Toolkit.EnDe.de(_FadeOutTime);
            }

            set {
                _FadeOutTime = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Radius around object that they start emitting in
        /// </summary>
        public int StartRadius {
            get {
                return Toolkit.EnDe.de(_StartRadius);
            }

            set {
                _StartRadius = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // The field order here is the binary layout. readObject must read the same fields in
            // the same order with the same types, or every later field is misread.
            Toolkit.B2Serial.writeInt(_out, ID);
            // The plain decoded value goes into the stream, not the encoded backing field, so the
            // file holds raw numbers.
            Toolkit.B2Serial.writeString(_out, Name);
            Toolkit.B2Serial.writeInt(_out, ParticleCount);
            Toolkit.B2Serial.writeInt(_out, EmissionTime);
            Toolkit.B2Serial.writeInt(_out, MinLife);
            Toolkit.B2Serial.writeInt(_out, MaxLife);
            Toolkit.B2Serial.writeInt(_out, MinHorizAngle);
            Toolkit.B2Serial.writeInt(_out, MaxHorizAngle);
            Toolkit.B2Serial.writeInt(_out, MinVertAngle);
            Toolkit.B2Serial.writeInt(_out, MaxVertAngle);
            Toolkit.B2Serial.writeInt(_out, MinSpeed);
            Toolkit.B2Serial.writeInt(_out, MaxSpeed);
            Toolkit.B2Serial.writeInt(_out, StartZ);
            Toolkit.B2Serial.writeInt(_out, Gravity);
            Toolkit.B2Serial.writeInt(_out, Inertia);
            Toolkit.B2Serial.writeInt(_out, StartScale);
            Toolkit.B2Serial.writeInt(_out, EndScale);
            Toolkit.B2Serial.writeInt(_out, MinRotate);
            Toolkit.B2Serial.writeInt(_out, MaxRotate);
            Toolkit.B2Serial.writeInt(_out, FadeOutTime);
            Toolkit.B2Serial.writeInt(_out, StartRadius);
            Toolkit.B2Serial.writeString(_out, ParticleSwf);
            Toolkit.B2Serial.writeString(_out, ParticleExportName);
            // The five flags are written after the strings, which is not the order they are
            // declared in the class. The layout follows this method, not the declarations.
            Toolkit.B2Serial.writeBool(_out, ScaleTimeline);
            Toolkit.B2Serial.writeBool(_out, OrientToMovement);
            Toolkit.B2Serial.writeBool(_out, OrientToParent);
            Toolkit.B2Serial.writeBool(_out, BounceFromGround);
            Toolkit.B2Serial.writeBool(_out, AdditiveBlend);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Assigning through the property encodes the value read from the stream. This order
            // must mirror writeObject exactly.
            ID = Toolkit.B2Serial.readInt(_in);
            Name = Toolkit.B2Serial.readString(_in);
            ParticleCount = Toolkit.B2Serial.readInt(_in);
            EmissionTime = Toolkit.B2Serial.readInt(_in);
            MinLife = Toolkit.B2Serial.readInt(_in);
            MaxLife = Toolkit.B2Serial.readInt(_in);
            MinHorizAngle = Toolkit.B2Serial.readInt(_in);
            MaxHorizAngle = Toolkit.B2Serial.readInt(_in);
            MinVertAngle = Toolkit.B2Serial.readInt(_in);
            MaxVertAngle = Toolkit.B2Serial.readInt(_in);
            MinSpeed = Toolkit.B2Serial.readInt(_in);
            MaxSpeed = Toolkit.B2Serial.readInt(_in);
            StartZ = Toolkit.B2Serial.readInt(_in);
            Gravity = Toolkit.B2Serial.readInt(_in);
            Inertia = Toolkit.B2Serial.readInt(_in);
            StartScale = Toolkit.B2Serial.readInt(_in);
            EndScale = Toolkit.B2Serial.readInt(_in);
            MinRotate = Toolkit.B2Serial.readInt(_in);
            MaxRotate = Toolkit.B2Serial.readInt(_in);
            FadeOutTime = Toolkit.B2Serial.readInt(_in);
            StartRadius = Toolkit.B2Serial.readInt(_in);
            ParticleSwf = Toolkit.B2Serial.readString(_in);
            ParticleExportName = Toolkit.B2Serial.readString(_in);
            // The flags come last, matching writeObject. If a field is added here, it must also be
            // added at the same position in the writer.
            ScaleTimeline = Toolkit.B2Serial.readBool(_in);
            OrientToMovement = Toolkit.B2Serial.readBool(_in);
            OrientToParent = Toolkit.B2Serial.readBool(_in);
            BounceFromGround = Toolkit.B2Serial.readBool(_in);
            AdditiveBlend = Toolkit.B2Serial.readBool(_in);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ParticleEmitter readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ParticleEmitter readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static ParticleEmitter readInstance(Toolkit.B2Input _in) {
            ParticleEmitter _r = new ParticleEmitter();
            // A new instance is filled from the stream; the static _G instance stays empty.
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "ParticleEmitter"
                + "[ID="
                + ID
                + ", Name="
                + Name
                + ", ParticleCount="
                + ParticleCount
                + ", EmissionTime="
                + EmissionTime
                + ", MinLife="
                + MinLife
                + ", MaxLife="
                + MaxLife
                + ", MinHorizAngle="
                + MinHorizAngle
                + ", MaxHorizAngle="
                + MaxHorizAngle
                + ", MinVertAngle="
                + MinVertAngle
                + ", MaxVertAngle="
                + MaxVertAngle
                + ", MinSpeed="
                + MinSpeed
                + ", MaxSpeed="
                + MaxSpeed
                + ", StartZ="
                + StartZ
                + ", Gravity="
                + Gravity
                + ", Inertia="
                + Inertia
                + ", StartScale="
                + StartScale
                + ", EndScale="
                + EndScale
                + ", MinRotate="
                + MinRotate
                + ", MaxRotate="
                + MaxRotate
                + ", FadeOutTime="
                + FadeOutTime
                + ", StartRadius="
                + StartRadius
                + ", ParticleSwf="
                + ParticleSwf
                + ", ParticleExportName="
                + ParticleExportName
                + ", ScaleTimeline="
                + ScaleTimeline
                + ", OrientToMovement="
                + OrientToMovement
                + ", OrientToParent="
                + OrientToParent
                + ", BounceFromGround="
                + BounceFromGround
                + ", AdditiveBlend="
                + AdditiveBlend
                + "]";
        }
    }
}
