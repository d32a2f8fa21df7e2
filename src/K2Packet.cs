/// <summary>
/// Carries one packet's header byte, body bytes and service id; both constructors set header to
/// 0x32 and leave serviceId at -1.
/// </summary>
public class K2Packet{
	public static byte HEADER_BATTLE = 0x33;
	public byte[] body = null;
	public int serviceId = -1;
	
	public byte header = 0x32;
	
	public K2Packet()
	{
		this.header = 0x32;
		this.body = null;
	}
	
	public K2Packet(byte[] body)
	{
		this.header = 0x32;
		this.body = body;
	}
	
}
