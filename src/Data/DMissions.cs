/*
 * Lazy loader for the "missions" table. The first call to data() parses the bytes and indexes rows
 * by ID. Later calls return the cached _data until Clear sets it to null and empties _map.
 */
using System.Collections;

namespace data
{
    public class DMissions:SystemDataEntity
    {
        private static Database.Missions _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Missions data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("missions");

            _data = Database.Missions.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Mission data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        /// <summary>
        /// data() is called first because _map stays empty until the table has been parsed.
        /// </summary>
        public static Database.Mission getById (int key)
        {
            data ();
            return (Database.Mission)_map [key];
        }
    }
}
