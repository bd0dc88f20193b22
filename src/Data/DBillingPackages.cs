/*
 * Decodes the billing package table from dataMap, indexes it by ID, and filters it by sales
 * channel. getByMMCode builds on getLstByChannel: it takes the enabled packages of the Mobile_MM
 * channel, and for each one it reads the Name field, which holds a JSON object, and looks for a
 * matching "code" value.
 */
using System;
using System.Collections;
using Database;
using Json = Toolkit.JSON;

namespace data {
	/// <summary>
	/// 计费包配置
	/// </summary>
	public class DBillingPackages : SystemDataEntity {

		private static Hashtable _map = new Hashtable();
		private static BillingPackages _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
		}

		private static BillingPackages data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("billing_packages");

			_data = BillingPackages.readInstance (new Toolkit.B2Input (bin));

			foreach (BillingPackage iBillingPackage in _data.datas) {
				_map [iBillingPackage.ID] = iBillingPackage;
			}

			return _data;
		}

		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		public static ArrayList getLstByChannel (string cannel)
		{

			ArrayList list = new ArrayList ();

			// A null, empty or "none" channel falls back to "mi"; the match against qudao ignores
			// case, so "MI" and "mi" select the same packages.
			cannel = (cannel == null || "none".Equals (cannel) || string.Empty.Equals (cannel)) ? "mi" : cannel;

			foreach (BillingPackage iBillingPackage in data().datas) {
				
				// Disabled packages are left out of every channel list, and so getByMMCode never
				// returns them either.
				if (iBillingPackage.Disabled) {
					continue;
				}

				if (!iBillingPackage.qudao.Equals (cannel, StringComparison.OrdinalIgnoreCase)) {
					continue;
				}

				list.Add (iBillingPackage);

			}
			
			return list;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static BillingPackage getById (int key)
		{
			data ();

			return (BillingPackage)_map [key];
		}
		
		public static BillingPackage getByMMCode(string code)
		{
			BillingPackage result = null;

			ArrayList arr = getLstByChannel ("Mobile_MM");
			
			if(arr != null)
			{
				foreach (BillingPackage bp in arr)
				{
					
					string packageName = bp.Name;
					
					// Packages with an empty Name are skipped; the first package whose decoded
					// "code" equals the argument is returned, and null is returned when none
					// matches.
					if(string.IsNullOrEmpty(packageName))continue;
					
					Hashtable jsonTable = (Hashtable)Toolkit.JSON.JsonDecode(packageName);
					
					string cc = Toolkit.MapEx.getString(jsonTable, "code");
					if(cc == code)
					{
						result = bp; break;
					}
				}
			}
			
			return result;
		}
	}
	
}
