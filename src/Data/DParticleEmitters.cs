/*
 * Caches the "particle_emitters" table. data() parses it on first use, stores the result in _data
 * and maps each row by ID, so getById is a hash lookup after the one load. Clear sets _data to
 * null and empties _map, which causes a reparse on the next query.
 */
using System.Collections;

namespace data
{
    public class DParticleEmitters:SystemDataEntity
    {
        private static Database.ParticleEmitters _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.ParticleEmitters data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("particle_emitters");

            _data = Database.ParticleEmitters.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.ParticleEmitter data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.ParticleEmitter getById (int key)
        {
            data ();
            return (Database.ParticleEmitter)_map [key];
        }
    }
}
