namespace Database {
    /// <summary>
    /// Class to represent Resource.
    /// </summary>
    public class Resource : Toolkit.B2Serial {
        /// <summary>
        /// Class ID.
        /// </summary>
        public const int _CID = -276420562;

        /// <summary>
        /// Resource Data ID
        /// </summary>
        private int _ID;

        /// <summary>
        /// Internal Name for the Resource.
        /// </summary>
        public string Name = string.Empty;

        /// <summary>
        /// Text ID pointing to the Resource Name.
        /// </summary>
        public string TID = string.Empty;

        /// <summary>
        /// SWF filename that contains all the resource's graphics
        /// </summary>
        public string SWF = string.Empty;

        /// <summary>
        /// Name of the effect that will display when a resource is collected
        /// </summary>
        public string CollectEffect = string.Empty;

        /// <summary>
        /// Icon image that will be displayed with the amount of this resource when collected
        /// </summary>
        public string ResourceIconExportName = string.Empty;

        /// <summary>
        /// Effect the shows when this resource is stolen
        /// </summary>
        public string StealEffect = string.Empty;

        /// <summary>
        /// Premium Currency Flag
        /// </summary>
        public bool PremiumCurrency;

        /// <summary>
        /// Instance name of the HUD element containing this resource
        /// </summary>
        public string HudInstanceName = string.Empty;

        /// <summary>
        /// Text ID pointing to the Resource Cap is reached
        /// </summary>
        public string CapFullTID = string.Empty;

        /// <summary>
        /// Red color value of the resource text (0 - 255)
        /// </summary>
        private int _TextRed;

        /// <summary>
        /// Green color value of the resource text (0 - 255)
        /// </summary>
        private int _TextGreen;

        /// <summary>
        /// Blue color value of the resource text (0 - 255)
        /// </summary>
        private int _TextBlue;

        /// <summary>
        /// The Maximum loot the player can collect from a combined storage
        /// </summary>
        private int _CombinedResourceStorageMaxLoot;


        public Resource() {
        }

        /// <summary>
        /// Singleton to represent an empty instance.
        /// </summary>
        public static Resource _G = new Resource();

        /// <summary>
        /// Resource Data ID
        /// </summary>
        public int ID {
            get {
                // Decodes the stored ID on every read.
                return Toolkit.EnDe.de(_ID);
            }

            set {
                // Encodes the value on assignment; the backing field holds only the encoded form.
                _ID = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Red color value of the resource text (0 - 255)
        /// </summary>
        public int TextRed {
            get {
                // Decodes on read. The 0 to 255 range in the field comment is not enforced by this
                // setter or by the reader.
                return Toolkit.EnDe.de(_TextRed);
            }

            set {
                _TextRed = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Green color value of the resource text (0 - 255)
        /// </summary>
        public int TextGreen {
            get {
                return Toolkit.EnDe.de(_TextGreen);
            }

            set {
                _TextGreen = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Blue color value of the resource text (0 - 255)
        /// </summary>
        public int TextBlue {
            get {
                return Toolkit.EnDe.de(_TextBlue);
            }

            set {
                _TextBlue = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// The Maximum loot the player can collect from a combined storage
        /// </summary>
        public int CombinedResourceStorageMaxLoot {
            get {
                // Encoded like the other ints; reads and writes must go through the property.
                return Toolkit.EnDe.de(_CombinedResourceStorageMaxLoot);
            }

            set {
                _CombinedResourceStorageMaxLoot = Toolkit.EnDe.en(value);
            }
        }

        /// <summary>
        /// Writes to output.
        /// </summary>
        /// <param name="_out">Output to write to.</param>
        public override void writeObject(Toolkit.B2Output _out) {
            // The layout is ID, six strings, the PremiumCurrency flag, two more strings, then four
            // ints. readObject must follow the same sequence.
            Toolkit.B2Serial.writeInt(_out, ID);
            Toolkit.B2Serial.writeString(_out, Name);
            Toolkit.B2Serial.writeString(_out, TID);
            Toolkit.B2Serial.writeString(_out, SWF);
            Toolkit.B2Serial.writeString(_out, CollectEffect);
            Toolkit.B2Serial.writeString(_out, ResourceIconExportName);
            Toolkit.B2Serial.writeString(_out, StealEffect);
            // The flag sits between the strings, so moving it changes how every later field in the
            // stream is read.
            Toolkit.B2Serial.writeBool(_out, PremiumCurrency);
            Toolkit.B2Serial.writeString(_out, HudInstanceName);
            Toolkit.B2Serial.writeString(_out, CapFullTID);
            // The three colour values follow one another as plain ints; swapping them silently
            // changes the colour.
            Toolkit.B2Serial.writeInt(_out, TextRed);
            Toolkit.B2Serial.writeInt(_out, TextGreen);
            Toolkit.B2Serial.writeInt(_out, TextBlue);
            Toolkit.B2Serial.writeInt(_out, CombinedResourceStorageMaxLoot);
        }

        /// <summary>
        /// Reads from input.
        /// </summary>
        /// <param name="_in">Input to read from.</param>
        public override void readObject(Toolkit.B2Input _in) {
            // Mirrors writeObject field by field. The flag read in the middle must stay at that
            // exact position.
            ID = Toolkit.B2Serial.readInt(_in);
            Name = Toolkit.B2Serial.readString(_in);
            TID = Toolkit.B2Serial.readString(_in);
            SWF = Toolkit.B2Serial.readString(_in);
            CollectEffect = Toolkit.B2Serial.readString(_in);
            ResourceIconExportName = Toolkit.B2Serial.readString(_in);
            StealEffect = Toolkit.B2Serial.readString(_in);
            PremiumCurrency = Toolkit.B2Serial.readBool(_in);
            HudInstanceName = Toolkit.B2Serial.readString(_in);
            CapFullTID = Toolkit.B2Serial.readString(_in);
            TextRed = Toolkit.B2Serial.readInt(_in);
            TextGreen = Toolkit.B2Serial.readInt(_in);
            TextBlue = Toolkit.B2Serial.readInt(_in);
            CombinedResourceStorageMaxLoot = Toolkit.B2Serial.readInt(_in);
        }

        /// <summary>
        /// Read an instance from a byte array.
        /// </summary>
        /// <param name="_in">Byte array containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Resource readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a stream.
        /// </summary>
        /// <param name="_in">Stream containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Resource readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }

        /// <summary>
        /// Read an instance from a Toolkit.B2Input.
        /// </summary>
        /// <param name="_in">Toolkit.B2Input containing the instance.</param>
        /// <returns>Instance that was read.</returns>
        public static Resource readInstance(Toolkit.B2Input _in) {
            // Fresh instance per read; _G is not filled.
            Resource _r = new Resource();
            _r.readObject(_in);
            return _r;
        }

        /// <summary>
        /// Convert this class to a string.
        /// </summary>
        /// <returns>String representation of this class.</returns>
        public string ToString() {
            return "Resource"
                + "[ID="
                + ID
                + ", Name="
                + Name
                + ", TID="
                + TID
                + ", SWF="
                + SWF
                + ", CollectEffect="
                + CollectEffect
                + ", ResourceIconExportName="
                + ResourceIconExportName
                + ", StealEffect="
                + StealEffect
                + ", PremiumCurrency="
                + PremiumCurrency
                + ", HudInstanceName="
                + HudInstanceName
                + ", CapFullTID="
                + CapFullTID
                + ", TextRed="
                + TextRed
                + ", TextGreen="
                + TextGreen
                + ", TextBlue="
                + TextBlue
                + ", CombinedResourceStorageMaxLoot="
                + CombinedResourceStorageMaxLoot
                + "]";
        }
    }
}
