using System.Collections;
using System.Net;
using System.Net.Sockets;

namespace Toolkit
{
	public class StrEx
	{
		/// <summary>
		/// A dotted IPv4 address of four numbers, such as 127.0.0.1.
		/// </summary>
		public static bool isIpv4(string s)
		{
			IPAddress ip;
			return s != null && s.Split('.').Length == 4 && IPAddress.TryParse(s, out ip)
				&& ip.AddressFamily == AddressFamily.InterNetwork;
		}

		/// <summary>
		/// Replaces each {key} in template by its value.
		/// </summary>
		public static string make(string template, Hashtable values)
		{
			if (template == null || values == null) {
				return template;
			}
			foreach (DictionaryEntry e in values) {
				template = template.Replace("{" + e.Key + "}", e.Value == null ? "" : e.Value.ToString());
			}
			return template;
		}
	}
}
