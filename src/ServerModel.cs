// a game server of the login reply's server list
public class ServerModel
{
	public int id;
	public string serverName;
	public string ip;
	public int port;
	public bool newServer;
	public bool playing;
	public bool recommend;
	public bool selected;
}
