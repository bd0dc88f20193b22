/*
 * Wraps a list of BuildingClasse records so the whole list is written and read as one
 * Toolkit.B2Serial object. readObject replaces datas with what readList returns when given
 * BuildingClasse._G, and writeObject hands datas to writeList as it is.
 */
namespace Database {
    public class BuildingClasses : Toolkit.B2Serial {
        public const int _CID = -366099790;
        /// <summary>
        /// datas stays null until readObject runs or a caller assigns it.
        /// </summary>
        public System.Collections.ArrayList datas;
        public BuildingClasses() {
        }
        public static BuildingClasses _G = new BuildingClasses();
        public override void writeObject(Toolkit.B2Output _out) {
            Toolkit.B2Serial.writeList(_out, datas);
        }
        public override void readObject(Toolkit.B2Input _in) {
            datas = Toolkit.B2Serial.readList(_in, BuildingClasse._G);
        }
        public static BuildingClasses readInstance(byte[] _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }
        public static BuildingClasses readInstance(System.IO.Stream _in) {
            return readInstance(new Toolkit.B2Input(_in));
        }
        public static BuildingClasses readInstance(Toolkit.B2Input _in) {
            BuildingClasses a = new BuildingClasses();
            a.readObject(_in);
            return a;
        }
        /// <summary>
        /// ArrayList does not override ToString, so this prints
        /// BuildingClasses[datas=System.Collections.ArrayList], or BuildingClasses[datas=] while
        /// datas is null.
        /// </summary>
        public string ToString() {
            return "BuildingClasses[datas=" + datas + "]";
        }
    }
}
