// Stand-in for the Facebook sign-in SDK: signs in one local test identity (env FB_TEST_ID / FB_TEST_TOKEN), no network.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);
    public delegate void InitDelegate();

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken;
        public string UserId;
        public string TokenString;
    }

    public class LoginResult
    {
        public string Error;
        public bool Cancelled;
        public AccessToken AccessToken;
    }

    public class GraphResult
    {
        public string Error;
        public IDictionary<string, object> ResultDictionary;
    }

    public static class FB
    {
        public const string TestName = "Tester";

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<LoginResult> callback)
        {
            if (!IsInitialized)
            {
                callback(new LoginResult { Error = "FB.Init has not been called" });
                return;
            }
            // There is no login dialog here: the token is made and the callback runs before this
            // method returns, unlike the real SDK, which answers later.
            AccessToken.CurrentAccessToken = new AccessToken
            {
                UserId = Env("FB_TEST_ID", "100000000000001"),
                TokenString = Env("FB_TEST_TOKEN", "fb-test-token")
            };
            callback(new LoginResult { AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        // Graph API: only "me" (id, name, friends: the test identity has none)
        public static void API(string query, FacebookDelegate<GraphResult> callback)
        {
            if (!IsLoggedIn)
                callback(new GraphResult { Error = "not logged in" });
            else if (!query.TrimStart('/').StartsWith("me", StringComparison.Ordinal))
                callback(new GraphResult { Error = "unsupported query " + query });
            else
                callback(new GraphResult
                {
                    ResultDictionary = new Dictionary<string, object>
                    {
                        ["id"] = AccessToken.CurrentAccessToken.UserId,
                        ["name"] = TestName,
                        ["friends"] = new Dictionary<string, object> { ["data"] = new List<object>() }
                    }
                });
        }

        static string Env(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }
    }
}
