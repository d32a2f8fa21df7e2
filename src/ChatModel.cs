/// <summary>
/// One chat message together with its sender's id, avatar, name and vip.
/// </summary>
public class ChatModel
{
	public long userId;
	public int avatarId;
	public string name;
	public string message;
	public int messageType;
	public int messageId;
	public int channel;
	public int vip;
	public long timeCreated;
}
