/// <summary>
/// A transport under K2Socket1: connects, sends whole frames and hands received frames and status
/// changes to handler.mHandler.
/// </summary>
public abstract class RawSocket
{
    public K2SocketHandler handler;

    public abstract void Connect(string host, int port);

    public abstract void Close();

    public abstract void Receive();

    public abstract void Send(byte[] data);
}
