/*
 * Keeps local .pb config files in step with a server. check reads the local "version" list of
 * name-version pairs and fetches the remote list. It deletes and downloads again every file whose
 * version is absent or different, then overwrites the local list with the remote one. Every path
 * is the shared streamingAssetsPath joined directly to a name, so check must run first to set it.
 * Downloads go through HttpClient.get, which writes a GET request by hand over a TcpClient, checks
 * for status 200, reads Content-Length bytes and retries on any exception.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using CocService;

public class DatabaseUpdate
{
	/// <summary>
	/// Set only by check and joined to names without a separator, so it must end with its own
	/// separator.
	/// </summary>
	private static string streamingAssetsPath = string.Empty;
	/// <summary>
	/// Cleared at each check and returned from it, so callers hold this same shared table; each key
	/// maps to itself.
	/// </summary>
	public static Hashtable update = new Hashtable();
	private static CallbackNoneParam onFinishCallback;

	public DatabaseUpdate ()
	{	
	}

	public static Hashtable check(string path)
	{
		streamingAssetsPath = path;
		Hashtable	localVer = loadLocalVersion();
		Hashtable	remoteVer = loadRemoteVersion();

		// If the remote list fails after all retries, nothing is deleted and the local version
		// file stays as it is.
		if (remoteVer == null)
		{
			return new Hashtable();
		}

		update.Clear();
		foreach (DictionaryEntry de in remoteVer)
		{
			// A name missing locally, or with a different version string, is outdated; for
			// example, local "unit 3" against remote "unit 4" marks unit.
			if (localVer[de.Key] == null || localVer[de.Key].ToString() != de.Value.ToString())
			{
				// Names that resolve outside the folder of the version file are neither deleted
				// nor downloaded.
				if (!isInAssetsFolder(de.Key + ".pb"))
				{
					continue;
				}

				update[de.Key.ToString()] = de.Key.ToString();

				File.Delete(streamingAssetsPath + de.Key + ".pb");
			}
		}

		ArrayList	list = new ArrayList();

		list.AddRange(update.Keys);

		if (list.Count > 0)
		{
			foreach (string file in list)
			{
				downloadCfgFile (file);
			}
		}
		else if(onFinishCallback != null)
		{
			onFinishCallback();
		}
		list.Clear();
		list = null;

		// Remote pairs are written back as "name version" lines, the format loadLocalVersion
		// splits on a space. Entries skipped above are recorded as current too.
		string[]	temp = new string[remoteVer.Count];
		int	i = 0;
		
		foreach (DictionaryEntry de in remoteVer)
		{
			temp[i] = de.Key.ToString() + " " + de.Value.ToString();
			i++;
		}
		File.WriteAllLines(streamingAssetsPath + "version", temp);
		
		temp = null;
		return update;
	}
	
	public static Hashtable loadLocalVersion()
	{
		string		fileName = streamingAssetsPath + "version";

		// OpenOrCreate gives a first run an empty file, so every remote entry counts as new.
		FileStream	fs = new FileStream(fileName, FileMode.OpenOrCreate);
		StreamReader	sr = new StreamReader(fs);
		Hashtable	ht = new Hashtable();

		string	line = sr.ReadLine();
		while (line != null)
		{
			string[]	pair = Regex.Split(line, " ");
			// The first token is the name and the second is its version; a later duplicate name
			// overwrites the earlier one.
			ht[pair[0]] = pair[1];

			line = sr.ReadLine();
		}

		sr.Close();
		fs.Close();

		return ht;
	}

	public static Hashtable loadRemoteVersion()
	{
		
		// An optional resDir becomes a leading segment, e.g. resDir "cfg" gives "/cfg/version" and
		// an empty resDir gives "/version".
		string path =  string.IsNullOrEmpty(SCfg.NetConfig.resDir)? string.Empty : "/" + SCfg.NetConfig.resDir;
		Hashtable	ht = new Hashtable();
		byte[]	data = HttpClient.get(SCfg.NetConfig.URLRes, SCfg.NetConfig.portRes, path+"/version", 3);

		if (data == null)
		{
			return null;
		}

		string		version = Encoding.Default.GetString(data);
		string[]	lines = Regex.Split(version, "\r\n");

		
		foreach (string pairstr in lines)
		{
			string[]	pair = Regex.Split(pairstr, " ");
			// Parsing stops at the first line that is not exactly two space-separated tokens, such
			// as a trailing empty line, and ignores every line after it.
			if (pair.Length != 2)
			{
				break;
			}

			ht[pair[0]] = pair[1];
		}

		return ht;
	}
	

	/// <summary>
	/// Both paths are made absolute, and the candidate must begin with the version file's directory
	/// plus a separator, so "../x.pb" fails; any path error also counts as outside.
	/// </summary>
	private static bool isInAssetsFolder(string relative)
	{
		try
		{
			string baseDir = Path.GetDirectoryName(Path.GetFullPath(streamingAssetsPath + "version"));
			string full = Path.GetFullPath(streamingAssetsPath + relative);
			string prefix = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return full.StartsWith(prefix, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
	}

	public static void downloadCfgFile(string file)
	{
		if (!isInAssetsFolder(file + ".pb"))
		{
			return;
		}

		string path =  string.IsNullOrEmpty(SCfg.NetConfig.resDir)? string.Empty : "/" + SCfg.NetConfig.resDir;
		
		byte[] bs = HttpClient.get(SCfg.NetConfig.URLRes, SCfg.NetConfig.portRes, path+"/" +file + ".pb", 3);
		
		UnityEngine.Debug.Log("download file==" + file);
		
		File.WriteAllBytes(streamingAssetsPath + file + ".pb", bs);
	}

	/// <summary>
	/// Unlike the other downloads, this ignores resDir and writes nothing; it returns the body, or
	/// null after the retries fail.
	/// </summary>
	public static byte[] download(string file)
	{
		UnityEngine.Debug.Log("dowload file==" + file);
		return HttpClient.get(SCfg.NetConfig.URLRes, SCfg.NetConfig.portRes, "/" + file, 3);
	}

	public static void downloadVersion(string file)
	{
		if (!isInAssetsFolder(file))
		{
			return;
		}

		// The path is relative to the server root, and the file is saved under the same relative
		// name; a failed fetch leaves any existing file untouched.
		byte[] bs = HttpClient.get(SCfg.NetConfig.URLRes, SCfg.NetConfig.portRes, "/" +file, 3);
		
		if (bs == null) {
			return;
		}
		UnityEngine.Debug.Log("download file==" + file);
		
		File.WriteAllBytes(streamingAssetsPath + file, bs);
	
	}
}

class HttpClient
{
	public HttpClient()
    {
    }

     public static byte[] get(String host, int port, String path, int trynum)
     {
     	try {
     		// The request carries only a Host header.
     		String _get = "GET " + path + " HTTP/1.1" + "\r\n" + "Host: " + host +"\r\n\r\n";

			byte[] _ba = Encoding.Default.GetBytes(_get);

			System.Net.Sockets.TcpClient _client = new System.Net.Sockets.TcpClient();
			_client.SendTimeout = 50000;
			_client.ReceiveTimeout = 50000;
			_client.Connect(host, port);

			System.Net.Sockets.NetworkStream _ns = _client.GetStream();
			_ns.Write(_ba, 0, _ba.Length);
			_ns.Flush();
			int _len = 0;
			bool _hasLen = false;

			// At most 100 header lines are read. The first must be a status line whose second
			// token is "200", as in "HTTP/1.1 200 OK".
			for(int _i = 0; _i < 100; _i++)
			{
				String _line = readLine(_ns); // 模拟读一行

				if (_i == 0)
				{
					string[] _status = _line.Split(' ');
					if (_status.Length < 2 || _status[1] != "200")
						throw (new Exception ("status " + _line));
				}

				bool _con = _line.StartsWith("Content-Length");
				if (_con)
				{
					String _too = _line.Substring(_line.IndexOf(":") +1);
					_len = int.Parse(_too);
					_hasLen = true;
				}

				if (_line == null || _line.Equals(String.Empty))
				{
					break;
				}
			}

			// Only responses that declare a Content-Length are accepted, and the body must arrive
			// in full.
			if (!_hasLen)
				throw (new Exception ("no Content-Length"));
			byte[] _rb = new byte[_len];
			int _len2 = readFully (_ns, _rb, 0, _len); // 模拟读len个字节
			if (_len != _len2)
				throw (new Exception ("len != len2"));
			_ns.Close ();
			_client.Close ();
			return _rb;
     	} catch (Exception ex) {
     		// Each failure retries with one fewer try, so trynum 3 allows up to four attempts
     		// before null is returned.
     		if (trynum-- > 0) {
     			return get(host,port,path,trynum);
     		}
			UnityEngine.Debug.LogError("path=="+path+", cnnot download!");
			UnityEngine.Debug.Log(ex.ToString());
     		return null;
     	}
     }
	

	public static int readFully(System.Net.Sockets.NetworkStream ns, byte[] b, int off, int len)
	{// 读len个字节
		if (len < 0)
			return 0;
		int n = 0;
		while (n < len)
		{
			// Read may return fewer bytes than requested, so it loops; when the stream ends it
			// returns the count read so far.
			int count = ns.Read(b, off + n, len - n);
			if (count <= 0)
				return n;
			n += count;
		}
		
		return n;
	}

	public static String readLine(System.Net.Sockets.NetworkStream ns)
	{// 读一行
		StringBuilder _sb = new StringBuilder();
		// Each byte maps to one char, and a line is capped at 100 chars. Byte 13 (carriage return)
		// ends the line, and the byte after it is consumed as the line feed.
		for (int _i = 0; _i < 100; _i++)
		{
			int _c = (int)ns.ReadByte();
			if (_c != 13)
			{
				_sb.Append((char)_c);
			}
			else
			{
				ns.ReadByte();
				return _sb.ToString();
			}
		}
		return _sb.ToString();
	}
}
