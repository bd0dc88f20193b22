/*
 * Downloads the listed SWF byte files into persistent storage once, on a background thread,
 * skipping files that are already present.
 */
using UnityEngine;
using System.IO;
using System.Threading;

public class SWFResManager : MonoBehaviour
{
    private static bool isFinishCheck = false;
    private static string swfPath = "SWF/buildings/";
    private static string persistentDataPath = string.Empty;
    private static string[] fileList = new string[] { 
	};
	
	/// <summary>
	/// True only when the name exactly matches an entry in fileList.
	/// </summary>
	public static bool isNeedLoad(string file)
	{
		foreach (string each in fileList)
		{
			if (each == file)
			{
				return true;
			}
		}
		return false;
	}
	
	public static void downloadSwf()
	{
        // Read on the calling thread, because Unity's Application properties must be read on the
        // main thread, not from the worker.
        persistentDataPath = Application.persistentDataPath;
        if (isFinishCheck) return;
        ThreadEx.exec(new ThreadStart(downLoading));
        // Set after the thread starts, so later calls return early.
        isFinishCheck = true;
	}
	
    /// <summary>
    /// 顺序：判断文件是否存在-->下载-->生成
    /// </summary>
    private static void downLoading()
    {
        var fname = string.Empty;
        var dname = string.Empty;
        foreach (var fileName in fileList)
        {
            // For name n, the folder is <persistent>/SWF/buildings/n.swf and the file inside it is
            // n.swf.bytes; the remote path mirrors this under resDir.
            dname = persistentDataPath + "/" + swfPath + fileName + ".swf";
            fname = dname + "/" + fileName + ".swf.bytes";
            if (File.Exists(fname))
            {
                continue;
            }

            if (!Directory.Exists(dname))
            {
                Directory.CreateDirectory(dname);
            }

            var srcPath = string.IsNullOrEmpty(SCfg.NetConfig.resDir) ? string.Empty : SCfg.NetConfig.resDir + "/";
            var byteDatas = DatabaseUpdate.download(srcPath + swfPath + fileName + ".swf/" + fileName + ".swf.bytes");
            Debug.Log("buffer.len = " + byteDatas.Length);
            Debug.Log("fname=" + fname);
            File.WriteAllBytes(fname, byteDatas);
        }
    }
}
