/*
 * Lazily parses the "golden_cup_count" table and indexes its counts list by ID in _map. getByWin
 * fills a second cache, _wins, on demand with rows found by their Win value. Clear empties all
 * three, so no lookup survives a reload.
 */
using System.Collections;

namespace data
{
    public class DGoldenCupCount:SystemDataEntity
    {
        private static Database.GoldenCupCounts _data;
        
        private static Hashtable _map = new Hashtable ();
        
        /// <summary>
        /// Maps a Win value to its row and is filled only when getByWin finds a match. Misses are
        /// not stored.
        /// </summary>
        private static Hashtable _wins = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();
            _wins.Clear ();

        }

        static Database.GoldenCupCounts data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("golden_cup_count");

            _data = Database.GoldenCupCounts.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.GoldenCupCount data in _data.counts) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().counts;
        }

        public static Database.GoldenCupCount getById (int key)
        {
            data ();
            return (Database.GoldenCupCount)_map [key];
        }

        /// <summary>
        /// Checks _wins first, then scans counts and keeps the first row whose Win equals win. With
        /// no match it returns null, and the next call scans again.
        /// </summary>
        public static Database.GoldenCupCount getByWin (int win)
        {
            if (_wins.ContainsKey (win)) {
                return (Database.GoldenCupCount)_wins [win];
            }

            foreach (Database.GoldenCupCount temp in data().counts) {
                if (temp.Win == win) {
                    _wins [win] = temp;
                    return temp;
                }
            }

            return null;
        }
    }
}
