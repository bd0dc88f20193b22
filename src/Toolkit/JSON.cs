/*
 * Turns JSON text into plain collections: JsonDecode parses it with System.Text.Json, and toObject
 * walks the tree recursively into nested Hashtables and ArrayLists.
 */
using System.Collections;
using System.Text.Json;

namespace Toolkit
{
	/// <summary>
	/// JSON text to Hashtable (objects), ArrayList (arrays), double, string, bool or null; bad
	/// input gives null.
	/// </summary>
	public class JSON
	{
		/// <summary>
		/// Null input, text that fails to parse and the literal null all give null, so the result
		/// alone cannot tell them apart.
		/// </summary>
		public static object JsonDecode(string json)
		{
			if (json == null) {
				return null;
			}
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) {
					return toObject(doc.RootElement);
				}
			} catch (JsonException) {
				return null;
			}
		}

		static object toObject(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Hashtable map = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) {
					// A repeated key keeps its last value, since each one overwrites the entry.
					map[p.Name] = toObject(p.Value);
				}
				return map;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement v in e.EnumerateArray()) {
					list.Add(toObject(v));
				}
				return list;
			case JsonValueKind.Number:
				// Every number becomes a double, so 3 comes back as 3.0.
				return e.GetDouble();
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
