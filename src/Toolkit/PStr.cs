using System.Text;

namespace Toolkit
{
	/// <summary>
	/// A string builder that chains: PStr.begin("a").a("b").a(template, map).end("c").
	/// </summary>
	public class PStr
	{
		StringBuilder sb = new StringBuilder();

		public static PStr begin()
		{
			return new PStr();
		}

		public static PStr begin(string s)
		{
			return new PStr().a(s);
		}

		public PStr a(string s)
		{
			sb.Append(s);
			return this;
		}

		/// <summary>
		/// Appends template with its {key} placeholders filled from map.
		/// </summary>
		public PStr a(string template, NewMap map)
		{
			return a(StrEx.make(template, map));
		}

		public string end()
		{
			return sb.ToString();
		}

		public string end(string s)
		{
			return a(s).end();
		}
	}
}
