// Part of the plain stand-in for the game's servers, not the real server: the accounts, in memory only.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Account
    {
        public int userId;
        public string username = "";
        public string password = "";
        public string usernameLink = "";   // user name given to a guest / Facebook account by "link"
        public string udid = "";
        public string facebookId = "";
        public string email = "";
        public string phone = "";
        public string sessionId = "";
        public bool guest;                 // made by play-now: the only kind play-now finds by its device
    }

    // Thread-safe: the HTTP API and the socket server share it. User names compare case-insensitively.
    public class Accounts
    {
        readonly List<Account> list = new List<Account>();
        int nextId = SocketServer.ADMIN_ID + 1;   // the support chat's admin is no player

        public Account ByName(string name)
        {
            lock (list)
                return list.Find(a => Same(a.username, name) || Same(a.usernameLink, name));
        }

        public Account BySession(string sessionId)
        {
            if (string.IsNullOrEmpty(sessionId)) return null;
            lock (list)
                return list.Find(a => a.sessionId == sessionId);
        }

        // null when the name is taken
        public Account Register(string name, string password)
        {
            lock (list)
            {
                if (ByName(name) != null) return null;
                return Add(name, password, a => { });
            }
        }

        // the guest account of a device (new device or "" -> new account with a new udid); a registered or Facebook
        // account that was used on the device is not its guest account
        public Account Guest(string udid)
        {
            lock (list)
            {
                Account a = string.IsNullOrEmpty(udid) ? null : list.Find(x => x.guest && x.udid == udid);
                return a ?? Add(null, "", x => { x.username = "guest" + x.userId; x.guest = true; if (!string.IsNullOrEmpty(udid)) x.udid = udid; });
            }
        }

        public Account Facebook(string facebookId)
        {
            lock (list)
                return list.Find(x => x.facebookId == facebookId)
                    ?? Add(null, "", x => { x.username = "fb" + x.userId; x.facebookId = facebookId; });
        }

        // false when the name is taken by another account
        public bool Link(Account account, string name, string password)
        {
            lock (list)
            {
                Account other = ByName(name);
                if (other != null && other != account) return false;
                account.usernameLink = name.ToLowerInvariant();
                account.password = password;
                return true;
            }
        }

        public string NewSession(Account account)
        {
            lock (list)
                return account.sessionId = Guid.NewGuid().ToString("N");
        }

        Account Add(string name, string password, Action<Account> init)
        {
            var a = new Account { userId = nextId++, username = name ?? "", password = password, udid = Guid.NewGuid().ToString("N") };
            init(a);
            list.Add(a);
            return a;
        }

        static bool Same(string a, string b) => a != "" && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }
}
