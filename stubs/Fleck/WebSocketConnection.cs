// Stand-in for Fleck's WebSocketConnection: one web-socket client of the WebSocketServer, with its
// open, close and text-message handlers, sending and closing.
namespace Fleck;
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal sealed class WebSocketConnection : IWebSocketConnection
{
    private readonly WebSocket socket;

    private readonly object sendLock = new object();

    private Task sending = Task.CompletedTask;

    private int closed;

    internal WebSocketConnection(WebSocket socket, string clientIpAddress)
    {
        this.socket = socket;
        ConnectionInfo = new Info(clientIpAddress);
        OnOpen = () => { };
        OnClose = () => { };
        OnMessage = message => { };
    }

    public Action OnOpen { get; set; }

    public Action OnClose { get; set; }

    public Action<string> OnMessage { get; set; }

    public IWebSocketConnectionInfo ConnectionInfo { get; }

    // Queues a text message; messages go out in order, one sent after the connection closed is dropped.
    public void Send(string message)
    {
        if (socket.State != WebSocketState.Open)
        {
            FleckLog.Write(LogLevel.Warn, "Data sent while closing or after close. Ignoring.");
            return;
        }
        byte[] data = Encoding.UTF8.GetBytes(message);
        lock (sendLock)
        {
            sending = sending.ContinueWith(previous => Send(data)).Unwrap();
        }
    }

    private async Task Send(byte[] data)
    {
        try
        {
            await socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None);
        }
        catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException || e is IOException)
        {
            FleckLog.Write(LogLevel.Warn, "Send failed", e);
            Closed();
        }
    }

    // Sends the close frame and closes the connection.
    public void Close()
    {
        try
        {
            socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).GetAwaiter().GetResult();
        }
        catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException || e is IOException)
        {
            FleckLog.Write(LogLevel.Debug, "Close failed", e);
        }
        Closed();
    }

    // Raises OnOpen, then hands every text message to OnMessage until the client leaves.
    internal async Task Run()
    {
        OnOpen();
        var buffer = new byte[4096];
        var message = new MemoryStream();
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                    break;
                }
                message.Write(buffer, 0, result.Count);
                if (result.EndOfMessage)
                {
                    if (result.MessageType == WebSocketMessageType.Text)
                    {
                        OnMessage(Encoding.UTF8.GetString(message.ToArray()));
                    }
                    message.SetLength(0);
                }
            }
        }
        catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException || e is IOException)
        {
            FleckLog.Write(LogLevel.Debug, "Receive failed", e);
        }
        Closed();
    }

    private void Closed()
    {
        if (Interlocked.Exchange(ref closed, 1) == 0)
        {
            OnClose();
            socket.Dispose();
        }
    }

    private sealed class Info : IWebSocketConnectionInfo
    {
        internal Info(string clientIpAddress)
        {
            ClientIpAddress = clientIpAddress;
        }

        public string ClientIpAddress { get; }
    }
}
