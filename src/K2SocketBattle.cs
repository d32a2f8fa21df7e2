/// <summary>
/// The battle session (Game.sessionBattle): battle traffic passes while UserModel.mBattle is set,
/// where the lobby session drops everything; while it is not connected (offline, tutorial, after the
/// battle) they are dropped too, without the lobby's disconnect notice.
/// Inputs go as raw "K3" frames (svc 31, GameInput.toBytes()).
/// </summary>
public class K2SocketBattle : K2Socket1
{
	public override bool blockSend()
	{
		return UserModel.getInstance().mBattle == null || !IsSocketConnected();
	}

	/// <summary>
	/// Joins the match: the key of the battle (BattleModel.teamKey) binds this connection to it.
	/// </summary>
	public void playerReady()
	{
		com.proto.CommonVector data = new com.proto.CommonVector();
		data.aString.Add(UserModel.getInstance().mBattle.teamKey);
		SendProto(28, data);
	}

	public void SendClientInput(GameInput input)
	{
		K2Packet packet = new K2Packet(input.toBytes());
		packet.serviceId = 31;
		packet.header = K2Packet.HEADER_BATTLE;
		SendPacket(packet);
	}

	public void SendClientInput2(GameInput input)
	{
		SendClientInput(input);
	}

	public void sendPing()
	{
		SendProto(10001, null);
	}
}
