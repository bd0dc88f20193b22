/*
 * Wraps the list of Building records the same way: writeObject passes datas to writeList, and
 * readObject sets datas from readList given Building._G.
 */
namespace Database {
    public class Buildings : Toolkit.B2Serial {
        public const int _CID = 603612191;
        /// <summary>
        /// datas is null until readObject or a caller fills it.
        /// </summary>
        public System.Collections.ArrayList datas;
        public Buildings() {
        }
        public static Buildings _G = new Buildings();
        public override void writeObject(Toolkit.B2Output _out) {
            Toolkit.B2Serial.writeList(_out, datas);
        }
        public override void readObject(Toolkit.B2Input _in) {
            datas = Toolkit.B2Serial.readList(_in, Building._G);
        }
        public static Buildings readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }
        public static Buildings readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }
        public static Buildings readInstance(Toolkit.B2Input _in) {
            Buildings a = new Buildings();
            a.readObject(_in);
            return a;
        }
        /// <summary>
        /// Concatenating the ArrayList shows its type name, not the records inside it.
        /// </summary>
        public string ToString() {
            return "Buildings[datas=" + datas + "]";
        }
    }
}
