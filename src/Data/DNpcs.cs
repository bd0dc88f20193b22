/*
 * Parses the "npcs" table once into _data and indexes each row by ID in _map. getById and getAll
 * both trigger that load on demand, and Clear discards it.
 */
using System.Collections;

namespace data
{
    public class DNpcs:SystemDataEntity
    {
        private static Database.Npcs _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        /// <summary>
        /// _data is assigned before the map loop, so the non-null check skips reparsing on later
        /// calls.
        /// </summary>
        static Database.Npcs data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("npcs");

            _data = Database.Npcs.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Npc data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Npc getById (int key)
        {
            data ();
            return (Database.Npc)_map [key];
        }
    }
}
