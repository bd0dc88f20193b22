/*
 * Sends one framed request over the shared TCP client and routes the reply to the service, keeping
 * byte counts and timings on the package. CocChannel.send refuses new work once more than 32
 * requests are inside exec; otherwise it wraps the buffer in a NetworkPackage and hands it to
 * Net.sigleExec. exec raises _workingCount on entry and lowers it in finally, so failures also
 * free a slot. Every failure, including a server status of -1, ends in _service.onError.
 */
using System;
using System.IO;
using System.Net.Cache;
using System.Net.Sockets;

public class NetworkPackage
{
    /// <summary>
    /// [ 已接收字节总数 :8位整数型 ]  [ 已发送字节总数 :8位整数型 ] ...
    /// [ 最大消耗时间 :8位整数型 ]  [ 平均消耗时间 :8位整数型 ]
    /// [ 总请求次数 :8位整数型 ]
    /// </summary>
    public long recvBytes;
    public long sendBytes;
    public long longTm, averageTm;
    public long sendTm;
    public CocChannel _channel;
    public CocServiceImpl _service;
    public byte[] _buff;
    public string method;


    public NetworkPackage(string method,CocChannel channel, CocServiceImpl service, byte[] buff)
    {
        _channel = channel;
        _service = service;
        _buff = buff;
        this.method = method;
    }
    public void exec()
    {
        // sendTm counts calls on this package and is the divisor for averageTm.
        ++this.sendTm;

        ++_channel._workingCount;
        MemoryStream mr = new MemoryStream();
        MemoryStream mw = new MemoryStream();
        try
        {
            Toolkit.B2Output output = new Toolkit.B2Output(mw);
            // The body is a length prefix followed by the raw buffer, e.g. a 10-byte buffer is
            // sent as its length and then those 10 bytes.
            Toolkit.B2Serial.writeInt(output, this._buff.Length);
            output.write(this._buff);
            this.sendBytes += this._buff.Length;

            long tm0 = DateTime.Now.ToFileTime();
            byte[] r = Tcp.Instance(SCfg.NetConfig.URL, SCfg.NetConfig.port)
                .request(method     //提交的方法
                , mw.ToArray()      //提交方法下的參數 array
                , 5);     //超時時間

            // A null or empty reply is reported through onError, and in that case the
            // timing stats are not updated.
            if (r == null || r.Length == 0)
            {
                throw new IOException("empty reply from server");
            }
            this.recvBytes += r.Length;
            long tm1 = DateTime.Now.ToFileTime();
            // Durations are in 100 ns FileTime ticks; longTm keeps the slowest reply seen.
            long tt = tm1 - tm0;
            longTm = (tt > longTm) ? tt : longTm;
            averageTm = (this.averageTm <= 0) ? tt : (this.averageTm + tt) / this.sendTm;

            mr.Write(r, 0, r.Length);
            mr.Position = 0;
            Toolkit.B2Input read = new Toolkit.B2Input(mr);

            int id_check = read.readInt();
            CocService.ReturnStatus status = CocService.ReturnStatus.readInstance(read);
            // Rewinds and re-reads the id so disp gets a reader positioned just after it, starting
            // again at the status.
            mr.Position = 0;
            read.readInt();
            // A status of -1 marks the session as dropped and is thrown, so the catch below
            // reports it to the service like any other error.
            if (status != null && status.succ == -1)
            {
                Main.outOfNetWork(status.msg);
                TaklingData.self.OnError(status.msg);
				throw new CMDException(status.msg);
            }
            _service.disp(id_check, read);

 
            return;
        }
        catch (Exception ex)
        {
            _service.onError(ex);
  
        }
        finally
        {
            --_channel._workingCount;
        }
    }
    
}

public class CMDException : Exception
{
	public CMDException(string info):base(info)
	{
		
	}
}

public class CocChannel : CocService.TcpChannel
{
    public int _workingCount;
    public CocServiceImpl _service;

    public CocChannel()
    {

    }
    public void send(string method, byte[] buff, bool isAsynchronous)
    {

        // Only exec raises _workingCount, so this rejects a send when 33 or more requests are
        // already executing; packages handed off but not yet run are not counted.
        if (_workingCount > 32)
        {
            _service.onError(new IOException("the request exceeds the limit..."));
            return;
        }
        NetworkPackage net = new NetworkPackage(method,this, _service, buff);
        Net.sigleExec(net);
        return;
    }
}
