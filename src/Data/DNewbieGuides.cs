/*
 * Holds the "newbie_guide" table, parsed from fread's bytes the first time any query needs it,
 * with _map giving row lookup by ID. getAll and getById share that single load, and Clear makes
 * the next query parse again.
 */
using System.Collections;

namespace data
{
    public class DNewbieGuides:SystemDataEntity
    {
        private static Database.NewbieGuides _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.NewbieGuides data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("newbie_guide");

            _data = Database.NewbieGuides.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.NewbieGuide data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.NewbieGuide getById (int key)
        {
            data ();
            return (Database.NewbieGuide)_map [key];
        }
    }
}
