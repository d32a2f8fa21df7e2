// Stand-in for BestHTTP's WebSocket (BestHTTP.WebSocket): a small client over System.Net.WebSockets.ClientWebSocket.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public string Message { get; internal set; }
    }

    public class HTTPRequest
    {
        public Uri Uri { get; internal set; }
        public HTTPResponse Response { get; internal set; }
    }
}

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    // The events are raised on the main thread, from a kept object's Update, as the plugin does.
    public class WebSocket
    {
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketBinaryDelegate OnBinary;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public HTTPRequest InternalRequest { get; }
        public bool IsOpen => ws != null && ws.State == WebSocketState.Open;

        readonly string protocol;
        ClientWebSocket ws;

        /// <summary>
        /// origin is ignored here, so no Origin header goes with the handshake; BestHTTP sends it
        /// when it is given.
        /// </summary>
        public WebSocket(Uri uri, string origin, string protocol)
        {
            InternalRequest = new HTTPRequest { Uri = uri };
            this.protocol = protocol;
        }

        public void Open()
        {
            HTTPUpdateDelegator.Ensure();
            ws = new ClientWebSocket();
            ws.Options.CollectHttpResponseDetails = true;
            if (!string.IsNullOrEmpty(protocol)) ws.Options.AddSubProtocol(protocol);
            Task.Run(Run);
        }

        async Task Run()
        {
            ClientWebSocket s = ws;
            try
            {
                await s.ConnectAsync(InternalRequest.Uri, CancellationToken.None);
                Raise(() => OnOpen?.Invoke(this));
                var buf = new byte[8192];
                var msg = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult r = await s.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        if (s.State == WebSocketState.CloseReceived)
                            await s.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        ushort code = (ushort)(r.CloseStatus ?? WebSocketCloseStatus.Empty);
                        string reason = r.CloseStatusDescription ?? "";
                        Raise(() => OnClosed?.Invoke(this, code, reason));
                        return;
                    }
                    msg.Write(buf, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    byte[] data = msg.ToArray();
                    msg.SetLength(0);
                    if (r.MessageType == WebSocketMessageType.Text)
                    {
                        string text = System.Text.Encoding.UTF8.GetString(data);
                        Raise(() => OnMessage?.Invoke(this, text));
                    }
                    else Raise(() => OnBinary?.Invoke(this, data));
                }
            }
            catch (Exception ex)
            {
                if (s.HttpStatusCode != 0)
                    InternalRequest.Response = new HTTPResponse { StatusCode = (int)s.HttpStatusCode, Message = s.HttpStatusCode.ToString() };
                Raise(() => OnError?.Invoke(this, ex));
            }
        }

        void Raise(Action a) => HTTPUpdateDelegator.events.Enqueue(a);

        public void Close()
        {
            if (IsOpen) ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            else ws?.Abort();
        }

        public void Send(byte[] buffer)
        {
            if (!IsOpen) throw new InvalidOperationException("WebSocket is not open");
            // Blocks the caller until the frame is sent, where BestHTTP queues the frame and
            // returns at once.
            ws.SendAsync(new ArraySegment<byte>(buffer), WebSocketMessageType.Binary, true, CancellationToken.None).GetAwaiter().GetResult();
        }
    }

    sealed class HTTPUpdateDelegator : UnityEngine.MonoBehaviour
    {
        internal static readonly ConcurrentQueue<Action> events = new ConcurrentQueue<Action>();
        static HTTPUpdateDelegator instance;

        internal static void Ensure()
        {
            if (instance) return;
            var go = new UnityEngine.GameObject("HTTP Update Delegator");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<HTTPUpdateDelegator>();
        }

        void Update()
        {
            while (events.TryDequeue(out Action a)) a();
        }
    }
}
