// Part of the stand-in for the Unity engine: WWW, WWWForm and UnityWebRequest doing real HTTP (hosts mapped by env UNITY_HOSTS).
// UNITY_HOSTS: "name=address[:port]" pairs, comma-separated; a URL naming such a host goes to that address, nothing else is redirected.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Http
    {
        static HttpClient s_Client;

        internal static HttpClient Client => s_Client ??= new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

        // The URL's host is replaced by its mapped address (so the Host header names that address too).
        internal static Uri Map(string url)
        {
            var b = new UriBuilder(url);
            foreach (string pair in (Environment.GetEnvironmentVariable("UNITY_HOSTS") ?? "").Split(','))
            {
                string[] kv = pair.Split('=', 2);
                if (kv.Length != 2 || !string.Equals(kv[0].Trim(), b.Host, StringComparison.OrdinalIgnoreCase)) continue;
                string addr = kv[1].Trim();
                int colon = addr.LastIndexOf(':');
                if (colon > 0 && addr.IndexOf(':') == colon) { b.Port = int.Parse(addr.Substring(colon + 1)); addr = addr.Substring(0, colon); }
                b.Host = addr;
                break;
            }
            return b.Uri;
        }

        // Runs the request off the main thread; done() turns true when it has finished.
        internal static void Send(HttpRequestMessage req, Action<long, byte[], string> done)
        {
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage resp = await Client.SendAsync(req);
                    byte[] body = await resp.Content.ReadAsByteArrayAsync();
                    done((long)resp.StatusCode, body, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase);
                }
                catch (Exception e) { done(0, new byte[0], e.InnerException?.Message ?? e.Message); }
            });
        }
    }

    public class WWWForm
    {
        readonly StringBuilder m_Body = new StringBuilder();
        public void AddField(string fieldName, string value)
        {
            if (m_Body.Length > 0) m_Body.Append('&');
            m_Body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(m_Body.ToString());
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        string m_CacheKey;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Http.Map(url));
            if (postData != null) req.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (var h in headers)
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && req.Content != null)
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
            if (postData != null && headers == null) req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            Http.Send(req, (code, body, error) => { m_Bytes = body; m_Error = error; m_Done = true; });
        }

        public override bool keepWaiting => !m_Done;
        public bool isDone => m_Done;
        public float progress => m_Done ? 1f : 0f;
        public string error => m_Done ? m_Error : null;
        public string text => m_Done ? Encoding.UTF8.GetString(m_Bytes) : "";
        public byte[] bytes => m_Done ? m_Bytes : new byte[0];
        public Texture2D texture => new Texture2D(8, 8);

        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null) return null;
                if (m_CacheKey != null) Caching.s_Cached.Add(m_CacheKey);
                return new AssetBundle { m_Bytes = m_Bytes };
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url) { m_CacheKey = version + " " + url };
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_Data = new byte[0];
        public byte[] data => m_Data;
        public string text => Encoding.UTF8.GetString(m_Data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly HttpRequestMessage m_Request;
        volatile bool m_Done;
        string m_Error;

        public string url { get; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public long responseCode { get; private set; }
        public bool isDone => m_Done;
        public string error => m_Error;
        public bool isNetworkError => m_Done && m_Error != null && responseCode == 0;
        public bool isHttpError => responseCode >= 400;
        public bool isError => isNetworkError;

        UnityWebRequest(string url, HttpMethod method, byte[] body, string contentType)
        {
            this.url = url;
            m_Request = new HttpRequestMessage(method, Http.Map(url));
            if (body != null)
            {
                m_Request.Content = new ByteArrayContent(body);
                m_Request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, HttpMethod.Get, null, null);
        public static UnityWebRequest Post(string uri, WWWForm formData) =>
            new UnityWebRequest(uri, HttpMethod.Post, formData.data, "application/x-www-form-urlencoded");
        public static UnityWebRequest Post(string uri, string postData) =>
            new UnityWebRequest(uri, HttpMethod.Post, Encoding.UTF8.GetBytes(postData ?? ""), "application/x-www-form-urlencoded");

        public void SetRequestHeader(string name, string value)
        {
            if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && m_Request.Content != null)
            {
                m_Request.Content.Headers.Remove(name);
                m_Request.Content.Headers.TryAddWithoutValidation(name, value);
            }
            else m_Request.Headers.TryAddWithoutValidation(name, value);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Http.Send(m_Request, (code, body, err) => { responseCode = code; downloadHandler.m_Data = body; m_Error = err; m_Done = true; });
            return new UnityWebRequestAsyncOperation { webRequest = this, m_Done = () => m_Done };
        }

        public AsyncOperation Send() => SendWebRequest();
        public void Dispose() { }
    }
}
