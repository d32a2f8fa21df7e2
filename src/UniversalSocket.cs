using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using UnityEngine;

/// <summary>
/// TCP transport. Frames are the 2-byte magic ("K2"/"K3"), a 4-byte big-endian body length and the
/// body. A receive thread cuts the stream into frames (a partial frame waits for the rest); frames
/// and status changes are queued and reach the InputHandler on the main thread (processQueue, run
/// by NetController.Update). Nothing is reported for a socket after Close.
/// </summary>
public class UniversalSocket : RawSocket
{
    static Queue<System.Action> mQueue = new Queue<System.Action>();

    public int id;
    TcpClient client;
    NetworkStream stream;
    volatile bool closed;

    public UniversalSocket(K2SocketHandler handler)
    {
        this.handler = handler;
    }

    /// <summary>
    /// Connects at once (up to TIMEOUT_MILLISECONDS); the result reaches the game on the next
    /// processQueue as connect status true or false.
    /// </summary>
    public override void Connect(string host, int port)
    {
        try
        {
            client = new TcpClient();
            client.NoDelay = true;
            if (!client.ConnectAsync(host, port).Wait(K2SocketHandler.TIMEOUT_MILLISECONDS))
                throw new TimeoutException();
            stream = client.GetStream();
        }
        catch (Exception e)
        {
            Debug.Log("Socket " + id + " connect fail " + host + ":" + port + " " + e.Message);
            client.Close();
            post(delegate { handler.mHandler.processConnectStatus(false); });
            return;
        }
        handler.mConnected = true;
        post(delegate { handler.mHandler.processConnectStatus(true); });
        Thread thread = new Thread(Receive);
        thread.IsBackground = true;
        thread.Start();
    }

    public override void Close()
    {
        closed = true;
        if (client != null)
            client.Close();
    }

    /// <summary>
    /// The receive thread. When the server ends the connection, the game hears of it once, as a
    /// lost connection, unless this side closed it.
    /// </summary>
    public override void Receive()
    {
        byte[] buffer = new byte[K2SocketHandler.MAX_BUFFER_SIZE];
        byte[] left = new byte[0];
        try
        {
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                byte[] data = new byte[left.Length + read];
                Buffer.BlockCopy(left, 0, data, 0, left.Length);
                Buffer.BlockCopy(buffer, 0, data, left.Length, read);
                int used = readFrames(data);
                left = new byte[data.Length - used];
                Buffer.BlockCopy(data, used, left, 0, left.Length);
            }
        }
        catch (Exception e)
        {
            if (!closed)
                Debug.Log("Socket " + id + " read error " + e.Message);
        }
        post(delegate
        {
            if (handler.mConnected)
            {
                handler.mConnected = false;
                handler.mHandler.processDisConnectRead();
            }
        });
    }

    /// <summary>
    /// Queues every whole frame in data and returns the bytes used. An unknown magic or a length
    /// over 1,000,000 drops the data read so far.
    /// </summary>
    int readFrames(byte[] data)
    {
        int head = BoomConfig.requireByteReadMin;
        int offset = 0;
        while (data.Length - offset >= head)
        {
            string magic = Encoding.ASCII.GetString(data, offset, 2);
            int length = (data[offset + 2] << 24) | (data[offset + 3] << 16) | (data[offset + 4] << 8) | data[offset + 5];
            if (!BoomConfig.magics.Contains(magic) || length < 0 || length > 1000000)
            {
                Debug.Log("Socket " + id + " bad frame " + magic + " " + length);
                return data.Length;
            }
            if (data.Length - offset - head < length)
                break;
            K2Packet packet = new K2Packet(new byte[length]);
            Buffer.BlockCopy(data, offset + head, packet.body, 0, length);
            offset += head + length;
            post(delegate { handler.mHandler.ProcessPacket(magic, packet); });
        }
        return offset;
    }

    /// <summary>
    /// Sends on the calling thread, so shared header buffers may be reused right after.
    /// </summary>
    public override void Send(byte[] data)
    {
        try
        {
            if (stream == null)
                return;
            stream.Write(data, 0, data.Length);
        }
        catch (Exception e)
        {
            Debug.Log("Socket " + id + " send error " + e.Message);
            if (handler.mConnected)
            {
                handler.mConnected = false;
                handler.mHandler.processDisConnectRead();
            }
        }
    }

    void post(System.Action work)
    {
        lock (mQueue)
        {
            mQueue.Enqueue(delegate
            {
                if (!closed)
                    work();
            });
        }
    }

    /// <summary>
    /// Runs, on the main thread, everything the sockets queued.
    /// </summary>
    public static void processQueue()
    {
        while (true)
        {
            System.Action work;
            lock (mQueue)
            {
                if (mQueue.Count == 0)
                    return;
                work = mQueue.Dequeue();
            }
            work();
        }
    }
}
