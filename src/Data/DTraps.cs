/*
 * Lazily loads the "traps" table into _data and an ID index. getAll and getById trigger the load,
 * and Clear resets it.
 */
using System;
using System.Collections;

namespace data
{
    public class DTraps:SystemDataEntity
    {
        

        /// <summary>
        /// Trap name strings. Each of these seven matches a case label in
        /// DTownhallLevels.getNumByLvlAndName, so they can be passed there as the name.
        /// </summary>
        public const String Mine = "Mine";
        public const String Ejector = "Ejector";
        public const String Superbomb = "Superbomb";
        public const String Halloweenbomb = "Halloweenbomb";
        public const String Slowbomb = "Slowbomb";
        public const String AirTrap = "AirTrap";
        public const String MegaAirTrap = "MegaAirTrap";
        private static Database.Traps _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        /// <summary>
        /// Parsing happens only while _data is null. After Clear, the next call reads and indexes
        /// the bytes again.
        /// </summary>
        static Database.Traps data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("traps");

            _data = Database.Traps.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Trap data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Trap getById (int key)
        {
            data ();
            return (Database.Trap)_map [key];
        }
    }
}
