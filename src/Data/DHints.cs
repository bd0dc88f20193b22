/*
 * Lazily parses the "hints" table into _data and an ID index. getByName adds a lookup by Name that
 * scans the rows each time without caching. Clear resets both caches.
 */
using System;
using System.Collections;

namespace data
{
    public class DHints:SystemDataEntity
    {
        private static Database.Hints _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Hints data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("hints");

            _data = Database.Hints.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Hint data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Hint getById (int key)
        {
            data ();
            return (Database.Hint)_map [key];
        }

        /// <summary>
        /// name must not be null, because name.Equals is called on it. The first row whose Name
        /// equals name is returned, otherwise null.
        /// </summary>
        public static Database.Hint getByName (string name)
        {

            foreach (Database.Hint temp in data().datas) {

                if (name.Equals (temp.Name)) {

                    return temp;
                }
            }

            return null;
        }
    }
}
