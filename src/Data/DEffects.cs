/*
 * Decodes the effects table from dataMap once, indexes it by ID at load time, and builds a
 * separate name cache as name lookups succeed. Clear empties the table, the ID index and the name
 * cache together.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	/// <summary>
	/// 系统配置
	/// </summary>
	public class DEffects : SystemDataEntity {
		
		private static Hashtable _map = new Hashtable();
		private static Hashtable _mapName = new Hashtable();
		private static Effects _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
			_mapName.Clear();
		}

		private static Effects data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("effects");

			_data = Effects.readInstance (new Toolkit.B2Input (bin));

			foreach (Effect iEffect in _data.datas) {
				_map [iEffect.ID] = iEffect;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的Effect数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static Effect getById (int key)
		{
			data ();

			return (Effect)_map [key];
		}
		
		public static Effect getByName (string name)
		{
			// The name cache is checked before data(), but it only holds entries found after a
			// load; a miss scans the list in order, caches the first exact match, and caches
			// nothing when no effect has that name.
			if(_mapName.ContainsKey(name)){
				return (Effect) _mapName[name];
			}

			ArrayList effects = data().datas;
			foreach (Effect iEffect in effects) {
				if(iEffect.Name == name){
					_mapName[name] = iEffect;
					return iEffect;
				}
			}
			return null;
		}


	}

}
