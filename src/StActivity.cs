/// <summary>
/// Holds one activity record's counters and a JSON payload string, decoding that string on first
/// access into a list or a table and caching the result. The two helper methods look up the
/// matching Database.Huodong by activityId and decode its content text instead.
/// </summary>
public class StActivity
{
	public int id;
	public int activityId = 0;
	public bool complete = false;
	public bool canComplete = false;
	public int maxCount = 0;
	public int curCount = 0;
	public int remainCount = 0;
	public int day;
	public int sub;
	public string jsonStr = null;
	private System.Collections.ArrayList _jsonList = null;
	private System.Collections.Hashtable _jsonMap = null;
	
	public System.Collections.ArrayList jsonList {
		get {
			if (_jsonList == null) {
				// Decodes only when the text starts with "[" at index zero, so leading whitespace
				// gives an empty list; whichever list results is cached, so later changes to
				// jsonStr are not re-read.
				if (jsonStr != null && !"".Equals (jsonStr) && jsonStr.IndexOf ("[") == 0) {
					_jsonList = (System.Collections.ArrayList)Toolkit.JSON.JsonDecode (jsonStr);
				} else {
					_jsonList = new System.Collections.ArrayList ();
				}
			}
			return _jsonList;
		}
		set {
			_jsonList = value;
		}
	}

	public System.Collections.Hashtable jsonMap {
		get {
			if (_jsonMap == null) {
				// Same rule as jsonList, but for text starting with "{".
				if (jsonStr != null && !"".Equals (jsonStr) && jsonStr.IndexOf ("{") == 0) {
					_jsonMap = (System.Collections.Hashtable)Toolkit.JSON.JsonDecode (jsonStr);
				} else {
					_jsonMap = new System.Collections.Hashtable ();
				}
			}
			return _jsonMap;
		}
		set {
			_jsonMap = value;
		}
	}
	
	public Database.Huodong getHD ()
	{
		return data.DActivitys.getById (activityId);
	}
	
	public System.Collections.Hashtable getLocalMapByHDCont ()
	{
		System.Collections.Hashtable localMap = null;
		Database.Huodong hd = getHD ();
		if (hd != null) {
			string localJsonStr = hd.content.Trim ();
			// After trimming, a missing record, empty text, "{}" or non-object text leaves the
			// result null rather than an empty table.
			if (!"".Equals (localJsonStr) && !"{}".Equals (localJsonStr) && localJsonStr.IndexOf ("{") == 0) {
				localMap = (System.Collections.Hashtable)Toolkit.JSON.JsonDecode (localJsonStr);
			}
		}
		return localMap;
	}
	
	public System.Collections.ArrayList getLocalListByHDCont ()
	{
		System.Collections.ArrayList localMap = null;
		Database.Huodong hd = getHD ();
		if (hd != null) {
			string localJsonStr = hd.content.Trim ();
			if (!"".Equals (localJsonStr) && !"[]".Equals (localJsonStr) && localJsonStr.IndexOf ("[") == 0) {
				localMap = (System.Collections.ArrayList)Toolkit.JSON.JsonDecode (localJsonStr);
			}
		}
		// Unlike getLocalMapByHDCont, this method never returns null.
		if (localMap == null) {
			localMap = new System.Collections.ArrayList ();
		}
		
		return localMap;
	}
}
