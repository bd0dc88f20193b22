/*
 * Keeps one TCP connection per host and port and exchanges length-prefixed messages over it.
 * Instance returns a cached connection or creates and registers a new one. request writes a buffer
 * and reads back one reply, while LoopReceive only reads. Both connect lazily, read an int length
 * through B2Input, then fill a buffer with readFully. closeAll, request and LoopReceive all lock
 * the shared instances set, so those calls on different connections wait for each other.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using Toolkit;
using System.IO;



public class Tcp
{
    protected string host;
    protected int port;
    protected TcpClient client = null;
    protected NetworkStream ns = null;

    public Tcp(string _host, int _port)
    {
        host = _host;
        port = _port;
    }

    static NewSet instances = new NewSet();

    public static void closeAll()
    {
        lock (instances)
        {
            foreach (Tcp s in instances.Values)
            {
                s.close();
            }
            instances.Clear();
        }
    }

    public static Tcp Instance(string _host, int _port)
    {
        lock (instances)
        {
            foreach (Tcp s in instances.Values)
            {
                // Linear scan, so the first registered connection with a matching host and port is
                // reused.
                if (s.host == _host && s.port == _port) return s;
            }
            Tcp tmp = new Tcp(_host, _port);
            instances.Add(tmp);
            return tmp;
        }
    }

    /// <summary>
    /// tryNum counts the retries left: with tryNum 2, a failing call runs up to three times,
    /// sleeping 1.5 s between attempts, then reports the lost connection and returns null.
    /// </summary>
    public byte[] request(string method, byte[] buf, int tryNum)
    {
        lock (instances)
        {
            try
            {
                // Reconnects when there is no client or it reports disconnected, so the next call
                // after a close opens a fresh socket.
                if (client == null || client.Connected == false)
                {
                    Debug.Log(DateEx.format("HH:mm:ss") + " do:" + method + " connect to ip:(" + host + ":" + port + ")");
                    client = new TcpClient();
                    client.Connect(host, port);
                    client.SendTimeout = 200000;//ms
                    client.ReceiveTimeout = 200000;//ms
                    ns = client.GetStream();
                }
                ns.Write(buf, 0, buf.Length);
                ns.Flush();
                B2Input _in = new B2Input(ns);
                int len = _in.readInt();
                // A zero or negative length means no payload; callers get null, just as on a
                // failed call.
                if (len <= 0)
                {
                    return null;
                }
                byte[] retBuf = new byte[len];
                readFully(ns, retBuf, 0, len);
                return retBuf;
            }
            catch (Exception e)
            {
                // Drops the broken socket first so that the retry reconnects.
                close();
                if (tryNum <= 0)
                {
                    Debug.LogError("method:" + method + " Tcp Connection fail! " + e);
                    Main.outOfNetWork("TID_ERROR_POP_UP_CONNECTION_LOST_TITLE");
                }
                else
                {
                    System.Threading.Thread.Sleep(1500);
                    Debug.Log("try tcp socket again method:"+method);
                    return request(method, buf, --tryNum);
                }
                Debug.Log(e.Message);
            }
            return null;
        }
    }

    /// <summary>
    /// Waits for one message without sending anything; any failure closes the connection and
    /// returns null, with no retry.
    /// </summary>
    public byte[] LoopReceive()
    {
        lock (instances)
        {
            try
            {
                if (client == null || client.Connected == false)
                {
                    Debug.Log(DateEx.format("HH:mm:ss") + " connect to ip:(" + host + ":" + port + ")");
                    client = new TcpClient();
                    client.Connect(host, port);
                    client.SendTimeout = 200000;//ms
                    client.ReceiveTimeout = 200000;//ms
                    ns = client.GetStream();
                }
                B2Input _in = new B2Input(ns);
                int len = _in.readInt();
                if (len <= 0)
                {
                    return null;
                }
                byte[] retBuf = new byte[len];
                readFully(ns, retBuf, 0, len);
                return retBuf;
            }
            catch (Exception)
            {
                close();
            }
            return null;
        }
    }

    /// <summary>
    /// Nulls both fields so the next call reconnects; exceptions from Close are only logged.
    /// </summary>
    public void close()
    {
        try
        {
            if (client != null) client.Close();
            if (ns != null) ns.Close();
            client = null;
            ns = null;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Reads until len bytes fill b from off, with at most 1000 Read calls, so hitting that cap
    /// returns a partly filled buffer. A Read of 0 means the peer closed and throws
    /// EndOfStreamException, which request and LoopReceive treat as a failure; a 10-byte reply
    /// arriving as 4 then 6 takes two reads.
    /// </summary>
    public static void readFully(Stream ns, byte[] b, int off, int len)
    {
        if (len < 0)
            return;
        int n = 0, count = 1000;
        while (n < len)
        {
            if (count-- <= 0) break;
            int count1 = ns.Read(b, off + n, len - n);
            if (count1 == 0) throw new EndOfStreamException();
            if (count1 < 0)
                return;

            n += count1;
        }
    }



}
