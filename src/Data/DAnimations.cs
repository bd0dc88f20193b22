/*
 * Decodes the animations table once from dataMap and caches the result along with an ID index.
 * getAll returns the cached record list itself, and getById returns null for an unknown ID. Clear
 * resets both, so a query made after new bytes are registered decodes them again.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	/// <summary>
	/// 系统配置
	/// </summary>
	public class DAnimations : SystemDataEntity {

		private static Hashtable _map = new Hashtable();
		private static Animations _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
		}

		private static Animations data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("animations");

			_data = Animations.readInstance (new Toolkit.B2Input (bin));

			foreach (Animation iAnimation in _data.datas) {
				_map [iAnimation.ID] = iAnimation;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的Animation数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static Animation getById (int key)
		{
			data ();

			return (Animation)_map [key];
		}

	}

}
