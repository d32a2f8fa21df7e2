// Part of the stand-in for the Unity engine: WWW doing a real HTTP GET (hosts mapped by env UNITY_HOSTS).
// UNITY_HOSTS: "name=address[:port]" pairs, comma-separated; a URL naming such a host goes to that address, nothing else is redirected.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // A coroutine that yields it waits, as for a nested routine, until the request has finished.
    public class WWW : IEnumerator, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        string m_CacheKey;

        public WWW(string url)
        {
            Uri uri = Map(url);
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage resp = await s_Client.GetAsync(uri);
                    m_Bytes = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { m_Error = e.InnerException?.Message ?? e.Message; }
                m_Done = true;
            });
        }

        // The URL's host is replaced by its mapped address (so the Host header names that address too).
        static Uri Map(string url)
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

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !m_Done;
        void IEnumerator.Reset() { }

        public bool isDone => m_Done;
        public float progress => m_Done ? 1f : 0f;
        public string error => m_Done ? m_Error : null;
        public string text => m_Done ? Encoding.UTF8.GetString(m_Bytes) : "";
        public Texture2D texture => new Texture2D();

        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null) return null;
                if (m_CacheKey != null) Caching.s_Cached.Add(m_CacheKey);
                return new AssetBundle();
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url) { m_CacheKey = version + " " + url };
        public void Dispose() { }
    }
}
