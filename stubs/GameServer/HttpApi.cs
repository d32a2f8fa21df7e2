// Part of the plain stand-in for the game's servers, not the real server: the HTTP login API (GET, query string).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
    // Paths (GGHttpRequest.HTTP_*, and "linkfb") and parameters as GGHttpRequest sends them; every reply is JSON.
    public class HttpApi
    {
        readonly Server server;
        readonly HttpListener listener = new HttpListener();
        int port;

        public HttpApi(Server server) { this.server = server; }

        public void Start(int port)
        {
            this.port = port;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "HttpApi" }.Start();
        }

        public void Stop() => listener.Close();

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string raw = ctx.Request.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            string path = (q < 0 ? raw : raw.Substring(0, q)).Trim('/');
            NameValueCollection args = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);
            object reply;
            if (path.StartsWith("packs/") && server.packs.Contains(path.Substring(6)))
            {
                // an offered asset pack: a blank bundle (the engine stand-in reads no bundle content)
                ctx.Response.ContentType = "application/octet-stream";
                ctx.Response.Close(Encoding.UTF8.GetBytes(path), false);
                return;
            }
            try { reply = Answer(path, args); }
            catch (Exception e) { Console.Error.WriteLine("HTTP /" + path + ": " + e); reply = null; ctx.Response.StatusCode = 500; }
            if (reply == null && ctx.Response.StatusCode == 200) ctx.Response.StatusCode = 404;
            byte[] body = reply == null ? Array.Empty<byte>() : JsonSerializer.SerializeToUtf8Bytes(reply);
            try
            {
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }   // the server stopped (its listener closed) or the client left meanwhile
        }

        object Answer(string path, NameValueCollection p)
        {
            Accounts accounts = server.accounts;
            string user = p["username"] ?? "", pass = p["password"] ?? "";
            Account a;
            switch (path)
            {
                case GGHttpRequest.HTTP_SUBMITTING:
                    return new { on = false, registerFull = false, loadRes = true, inputCount = 0 };
                case GGHttpRequest.HTTP_LOGIN:
                    a = accounts.ByName(user);
                    return a == null || a.password != pass || pass == "" ? Status(1, "Wrong user name or password") : Login(a);
                case GGHttpRequest.HTTP_PLAYNOW:
                    return Login(accounts.Guest(p["udid"]));
                case GGHttpRequest.HTTP_LOGIN_FB:
                    return string.IsNullOrEmpty(p["fbid"]) || string.IsNullOrEmpty(p["token"])
                        ? Status(1, "Facebook sign-in failed") : Login(accounts.Facebook(p["fbid"]));
                case GGHttpRequest.HTTP_REGISTER:
                    if (user.Trim() == "" || pass == "") return Status(3, "Enter a user name and a password");
                    a = accounts.Register(user.Trim(), pass);
                    if (a == null) return Status(2, "User name already exists");
                    Profile(a, p);
                    return Status(0, "Registered, you can log in now");
                case GGHttpRequest.HTTP_LINK_ACC:
                case "linkfb":
                    a = accounts.BySession(p["session"]);
                    if (a == null || (path == "linkfb" && (a.facebookId == "" || a.facebookId != p["fbid"])))
                        return Status(4, "Please log in again");
                    if (a.usernameLink != "") return Status(5, "This account is already linked");
                    if (user.Trim() == "" || pass == "") return Status(3, "Enter a user name and a password");
                    if (!accounts.Link(a, user.Trim(), pass)) return Status(2, "User name already exists");
                    Profile(a, p);
                    return Status(0, "Account linked");
                case GGHttpRequest.HTTP_CHANGE_PASS:
                    a = accounts.ByName(user);
                    if (a == null || a.password != pass || pass == "") return Status(1, "Wrong user name or password");
                    if (string.IsNullOrEmpty(p["newpassword"])) return Status(3, "Enter a new password");
                    a.password = p["newpassword"];
                    return Status(0, "Password changed");
                case GGHttpRequest.HTTP_UPDATE_PROFILE:
                    a = accounts.ByName(user);
                    if (a == null || a.password != pass || pass == "") return Status(1, "Wrong user name or password");
                    Profile(a, p);
                    return Status(0, "Profile updated");
                case GGHttpRequest.HTTP_PACK:
                    lock (server.packs) return new { assetFiles = server.packs.ToArray(), urlPrefix = $"http://127.0.0.1:{port}/packs/" };
            }
            return null;
        }

        static object Status(int status, string desc) => new { status, desc };

        static void Profile(Account a, NameValueCollection p)
        {
            if (!string.IsNullOrEmpty(p["email"])) a.email = p["email"];
            if (!string.IsNullOrEmpty(p["phone"])) a.phone = p["phone"];
        }

        // a login reply: the account, a new session, the one game server, the latest client version
        object Login(Account a)
        {
            string session = server.accounts.NewSession(a);
            return new Dictionary<string, object>
            {
                ["status"] = 0,
                ["desc"] = "",
                ["username"] = a.username,
                ["sessionId"] = session,
                ["usernameLink"] = a.usernameLink,
                ["mobile"] = a.phone == "" ? "null" : a.phone,
                ["email"] = a.email == "" ? "null" : a.email,
                ["udid"] = a.udid,
                ["servers"] = new[] { new Dictionary<string, object> {
                    ["id"] = 1, ["address"] = "127.0.0.1:" + server.SocketPort, ["name"] = "Server 1",
                    ["new"] = false, ["recentLogin"] = true, ["recommend"] = true, ["selected"] = true } },
                ["latestVersion"] = server.latestVersion,
                ["forceUpdate"] = server.forceUpdate,
                ["latestVersionUrl"] = server.latestVersionUrl,
                ["topUrls"] = Array.Empty<object>()
            };
        }
    }
}
