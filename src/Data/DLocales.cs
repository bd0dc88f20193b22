/*
 * Loads the "locales" table on the first data() call and keeps the parsed Database.Locales in
 * _data, with each row under its ID in _map. getAll returns the loaded list and getById reads the
 * map. Clear resets both for a later reload.
 */
using System.Collections;

namespace data
{
    public class DLocales:SystemDataEntity
    {
        private static Database.Locales _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Locales data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("locales");

            _data = Database.Locales.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Locale data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Locale getById (int key)
        {
            data ();
            return (Database.Locale)_map [key];
        }
    }
}
