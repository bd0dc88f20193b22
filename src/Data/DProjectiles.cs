/*
 * Lazily loads the "projectiles" table into Database.Projectiles and an ID-keyed Hashtable. All
 * reads pass through data(), which parses only while _data is null. Clear resets that state so
 * fresh bytes are read next time.
 */
using System.Collections;

namespace data
{
    public class DProjectiles:SystemDataEntity
    {
        private static Database.Projectiles _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Projectiles data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("projectiles");

            _data = Database.Projectiles.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Projectile data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        /// <summary>
        /// Returns whatever _map holds for key. An absent ID yields null from the Hashtable.
        /// </summary>
        public static Database.Projectile getById (int key)
        {
            data ();
            return (Database.Projectile)_map [key];
        }
    }
}
