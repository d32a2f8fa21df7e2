/// <summary>
/// A byte array with a read position, pooled by ByteBufPool.
/// </summary>
public class ByteBuf
{
    public byte[] data;
    public int position;

    public ByteBuf(byte[] data)
    {
        this.data = data;
    }

    public void setData(byte[] data)
    {
        this.data = data;
    }

    public void Reset()
    {
        position = 0;
    }
}
