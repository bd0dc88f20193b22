/*
 * Shares one channel and one service client, and sends network packages in order through a task
 * queue with one thread.
 */
using CocService;
using System.Threading;
using Toolkit;
using UnityEngine;

public class Net
{
	static CocChannel	 chn = new CocChannel();
	static CocServiceImpl csi = new CocServiceImpl(chn);
	private static ThreadQ2 _tq = new ThreadQ2(1);
	
	public static CocServiceImpl Client()
	{
		// The channel is pointed at the shared service on every call before the client is handed
		// out.
		chn._service = csi;
		return csi;
	}

	public static void sigleExec(NetworkPackage p){
		lock (_tq) {
			_tq.AddTask (o => p.exec (), null);
		}
	}

	public static void clearSendData(){
		lock (_tq) {
			_tq.Clear();
		}
	}
}
