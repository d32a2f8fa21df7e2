// Part of the plain stand-in for the game's servers, not the real server: starts and stops its parts.
namespace GameServer
{
    public class Server
    {
        public readonly Accounts accounts = new Accounts();
        public int SocketPort;
        HttpApi http;
        public SocketServer socket;

        public void Start(int httpPort, int socketPort)
        {
            SocketPort = socketPort;
            http = new HttpApi(this);
            http.Start(httpPort);
            // the socket game server (lobby "K2" and battle "K3", protocol.md): players found by accounts.BySession
            socket = new SocketServer(this);
            socket.Start(socketPort);
        }

        public void Stop()
        {
            http?.Stop();
            socket?.Stop();
        }
    }
}
