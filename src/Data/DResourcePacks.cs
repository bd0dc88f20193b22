/*
 * Lazily loads the "resource_packs" table with an ID index. getAllExceptDarkElixir filters it
 * using the DResources.DarkElixir string. The nine constants are string names in three resource
 * groups, each with Min, Med and Max. Clear resets _data and _map for a later reload.
 */
using System;
using System.Collections;

namespace data
{
    public class DResourcePacks:SystemDataEntity
    {
        

        public const String MinGold = "Min Gold";
        public const String MedGold = "Med Gold";
        public const String MaxGold = "Max Gold";

        public const String MinElixir = "Min Elixir";
        public const String MedElixir = "Med Elixir";
        public const String MaxElixir = "Max Elixir";

        public const String MinDarkElixir = "Min Dark Elixir";
        public const String MedDarkElixir = "Med Dark Elixir";
        public const String MaxDarkElixir = "Max Dark Elixir";

        private static Database.ResourcePacks _data;
        
        private static Hashtable _map = new Hashtable ();
        
        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.ResourcePacks data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("resource_packs");

            _data = Database.ResourcePacks.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.ResourcePack data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        /// <summary>
        /// Returns a new list of every pack whose Resource fails an exact Equals check against the
        /// "DarkElixir" constant, in table order. Resource must not be null, since Equals is called
        /// on it.
        /// </summary>
        public static ArrayList getAllExceptDarkElixir ()
        {
              ArrayList getLst = new ArrayList();
            
            foreach (Database.ResourcePack temp in data().datas) {
              
                if (!temp.Resource.Equals(DResources.DarkElixir))
                {
                   
                    getLst.Add(temp);
                }
                
            }
            return getLst;
        }
        public static Database.ResourcePack getById (int key)
        {
            data ();
            return (Database.ResourcePack)_map [key];
        }
    }
}
