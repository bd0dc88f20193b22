/*
 * Lazy cache of the "globals" table. The first data() call parses fread's bytes into
 * Database.Globals and maps each row by ID. getAll and getById read from those caches until Clear
 * empties them.
 */
using System.Collections;

namespace data
{
    public class DGlobals:SystemDataEntity
    {
        private static Database.Globals _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Globals data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("globals");

            _data = Database.Globals.readInstance (new Toolkit.B2Input (bs));

            // A row whose ID is already present overwrites the earlier one, so getById returns the
            // last such row.
            foreach (Database.Global data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Global getById (int key)
        {
            data ();
            return (Database.Global)_map [key];
        }
    }
}
