using System.Collections.Generic;
using System.Text;

/// <summary>
/// Sensitive-word mask: every stored word found in a text is replaced by as many '*'.
/// </summary>
public class Trie
{
	private class Node
	{
		public Dictionary<char, Node> next = new Dictionary<char, Node>();
		public bool end;
	}

	private Node root = new Node();

	public void Add(string word)
	{
		if (string.IsNullOrEmpty(word)) {
			return;
		}
		Node n = root;
		foreach (char c in word) {
			Node m;
			if (!n.next.TryGetValue(c, out m)) {
				m = new Node();
				n.next[c] = m;
			}
			n = m;
		}
		n.end = true;
	}

	/// <summary>
	/// At each position the longest stored word is masked, then the scan goes on after it.
	/// </summary>
	public string filter(string text)
	{
		StringBuilder sb = new StringBuilder(text);
		int i = 0;
		while (i < text.Length) {
			Node n = root;
			int len = 0;
			for (int j = i; j < text.Length && n.next.TryGetValue(text[j], out n); j++) {
				if (n.end) {
					len = j - i + 1;
				}
			}
			if (len > 0) {
				for (int k = i; k < i + len; k++) {
					sb[k] = '*';
				}
				i += len;
			} else {
				i++;
			}
		}
		return sb.ToString();
	}
}
