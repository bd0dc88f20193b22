/*
 * Lazily loads the "obstacles" table into _data with an ID index in _map, and builds a name cache,
 * _mapName, only as getByName finds rows. The constants are name strings that can be passed to
 * getByName. Clear empties _data and both maps together, so no cached name outlives a reload.
 */
using System;
using System.Collections;

namespace data
{
    public class DObstacles:SystemDataEntity
    {


        public const String PineTree = "Pine Tree";
        public const String LargeStone = "Large Stone";
        public const String SmallStone1 = "Small Stone 1";
        public const String SmallStone2 = "Small Stone 2";
        public const String SquareBush = "Square Bush";
        public const String SquareTree = "Square Tree";
        public const String TreeTrunk1 = "Tree Trunk 1";
        public const String TreeTrunk2 = "Tree Trunk 2";
        public const String Mushrooms = "Mushrooms";
        public const String TombStone = "TombStone";
        public const String FallenTree = "Fallen Tree";
        public const String SmallStone3 = "Small Stone 3";
        public const String SmallStone4 = "Small Stone 4";
        public const String SquareTree2 = "Square Tree 2";
        public const String StonePillar1 = "Stone Pillar 1";
        public const String SharpStone1 = "Sharp Stone 1";
        public const String SharpStone2 = "Sharp Stone 2";
        public const String SharpStone3 = "Sharp Stone 3";
        public const String SharpStone4 = "Sharp Stone 4";
        public const String SharpStone5 = "Sharp Stone 5";
        public const String XmasTree = "Xmas tree";
        public const String HeroTombStone = "Hero TombStone";
        private static Database.Obstacles _data;
        
        private static Hashtable _map = new Hashtable ();
        
        /// <summary>
        /// Maps a name to its row and is filled only by successful getByName calls. Names that
        /// match nothing are not stored and are scanned for again.
        /// </summary>
        private static Hashtable _mapName = new Hashtable ();


        

        public static void Clear ()
        {

            _data = null;
            _map.Clear ();
            _mapName.Clear ();

        }

        static Database.Obstacles data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("obstacles");

            _data = Database.Obstacles.readInstance (new Toolkit.B2Input (bs));

            // A row whose ID is already present overwrites the earlier one in _map.
            foreach (Database.Obstacle data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Obstacle getById (int key)
        {
            data ();
            return (Database.Obstacle)_map [key];
        }

        /// <summary>
        /// First consults _mapName, then scans for the first row whose Name equals name and caches
        /// it. For "Pine Tree" the first call scans and later calls hit the cache until Clear. A
        /// null name throws ArgumentNullException from ContainsKey, and no match returns null.
        /// </summary>
        public static Database.Obstacle getByName (string name)
        {
            if (_mapName.ContainsKey (name)) {
                return (Database.Obstacle)_mapName [name];
            }

            foreach (Database.Obstacle temp in data().datas) {
                if (temp.Name == name) {
                    _mapName [name] = temp;
                    return temp;
                }
            }
            
            return null;
        }
        
        
    }
}
