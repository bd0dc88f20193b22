/*
 * Lazily parses the "qudao" table and indexes every row twice: by ID in _map and by its uuid field
 * in _uuid_map. After one load, both getById and getByUUID are hash lookups. Clear empties both
 * maps and _data together.
 */
using System.Collections;

namespace data
{
    public class DQuDaos:SystemDataEntity
    {
        private static Database.Qudaos _data;
        
        private static Hashtable _map = new Hashtable ();
        private static Hashtable _uuid_map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();
            _uuid_map.Clear ();

        }

        static Database.Qudaos data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("qudao");

            _data = Database.Qudaos.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Qudao data in _data.datas) {
                _map [data.ID] = data;

                // A row whose uuid is already present overwrites the earlier one, so getByUUID
                // returns the last.
                _uuid_map [data.uuid] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Qudao getById (int key)
        {
            data ();
            return (Database.Qudao)_map [key];
        }

        /// <summary>
        /// A null uuid makes the Hashtable indexer throw ArgumentNullException.
        /// </summary>
        public static Database.Qudao getByUUID (string uuid)
        {
            data ();
            return (Database.Qudao)_uuid_map [uuid];
        }

    }
}
