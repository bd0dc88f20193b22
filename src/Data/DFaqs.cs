/*
 * Parses the "faq" bytes from fread into Database.Faqs on first use and keeps them in _data. Each
 * row is also stored under its ID in _map, so getById is a hash lookup. Clear resets both caches.
 */
using System.Collections;

namespace data
{
    public class DFaqs:SystemDataEntity
    {
        private static Database.Faqs _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Faqs data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("faq");

            _data = Database.Faqs.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Faq data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        /// <summary>
        /// The data() call fills _map before the lookup. An absent key yields null from the
        /// Hashtable.
        /// </summary>
        public static Database.Faq getById (int key)
        {
            data ();
            return (Database.Faq)_map [key];
        }
    }
}
