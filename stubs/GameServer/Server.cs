// Part of the plain stand-in for the game's servers, not the real server: starts and stops its parts.
using System.Collections.Generic;

namespace GameServer
{
    public class Server
    {
        public readonly Accounts accounts = new Accounts();
        public int SocketPort;
        // the client version the login replies announce, and the asset packs offered (admin "version", "pack")
        public string latestVersion = BemConstants.version, latestVersionUrl = "";
        public bool forceUpdate;
        public readonly List<string> packs = new List<string>();   // "NAME_version_N", served at /packs/ by the HTTP API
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
