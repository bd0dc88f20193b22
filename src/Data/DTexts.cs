/*
 * Lazily loads the "texts" table and indexes each row twice, by numeric ID and by the TID string.
 * getStrByTid and getStrByID pick the CN or EN column from StorageStruct.my.language. Clear
 * empties both maps along with _data.
 */
using System.Collections;

namespace data
{
    public class DTexts:SystemDataEntity
    {
        private static Database.Texts _data;
        
        private static Hashtable _map = new Hashtable ();
        
        private static Hashtable _mapTid = new Hashtable ();

        /// <summary>
        /// The language the texts are shown in (StorageStruct.my.language).
        /// </summary>
        public static int __lang
        {
            get { return StorageStruct.my.language; }
        }


        

        public static void Clear ()
        {

            _data = null;
            _map.Clear ();
            _mapTid.Clear ();

        }

        static Database.Texts data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("texts");

            _data = Database.Texts.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Text data in _data.datas) {
                _map [data.ID] = data;
                // A later row with the same TID replaces the earlier one.
                _mapTid [data.TID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Text getById (int key)
        {
            data ();
            return (Database.Text)_map [key];
        }

        public static Database.Text getByTID (string key)
        {
            data ();
            return (Database.Text)_mapTid [key];
        }

        /// <summary>
        /// A missing TID returns key + " not found". Language 1 returns CN, 0 returns EN, and any
        /// other value returns key + " language not found.", so the result is never a missing-row
        /// null. A null key throws from the Hashtable indexer.
        /// </summary>
        public static string getStrByTid (string key)
        {
            Database.Text temp = getByTID (key);

            if (temp == null) {
                return key + " not found";
            }

            switch (StorageStruct.my.language) {
            case 1:
                return temp.CN;
            case 0:
                return temp.EN;
            default:
                return key + " language not found.";
            }
        }

        /// <summary>
        /// Uses the same selection as getStrByTid but is keyed by ID. For id 7 with no row it
        /// returns "7 not found".
        /// </summary>
        public static string getStrByID (int id)
        {
            Database.Text temp = getById (id);
            
            if (temp == null) {
                return id + " not found";
            }
            
            switch (StorageStruct.my.language) {
            case 1:
                return temp.CN;
            case 0:
                return temp.EN;
            default:
                return id + " language not found.";
            }
        }
    }
}
