/*
 * Lazily loads the "huodong" table. data() parses the bytes from fread into Database.Huodongs
 * once, caches the result in _data and stores every row under its ID in _map. getAll and getById
 * both go through data(), and Clear empties the cache so the next call parses again.
 */
using System.Collections;

namespace data
{
    public class DActivitys:SystemDataEntity
    {
        private static Database.Huodongs _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Huodongs data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("huodong");

            _data = Database.Huodongs.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Huodong data in _data.datas) {
                _map [data.ID] = data;

            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Huodong getById (int key)
        {
            data ();
            return (Database.Huodong)_map [key];
        }
    }
}
