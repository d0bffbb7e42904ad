// Stand-in for Fleck's WebSocketServer: a web-socket
// server on .NET's TcpListener. It listens on every address of the port; the location only gives
// the scheme: "wss" needs a Certificate, which authenticates each client's SslStream.
namespace Fleck;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

internal sealed class WebSocketServer
{
    private readonly int port;

    private readonly bool secure;

    internal WebSocketServer(int port, string location)
    {
        this.port = port;
        secure = new Uri(location).Scheme == "wss";
    }

    internal X509Certificate2 Certificate { get; set; }

    // Starts listening; each client that connects is handed to config, which sets its handlers.
    // A second start while the port is taken throws, as a second bind does, and the first keeps serving.
    internal void Start(Action<IWebSocketConnection> config)
    {
        if (secure && Certificate == null)
        {
            FleckLog.Write(LogLevel.Error, "Scheme cannot be 'wss' without a Certificate");
            return;
        }
        var starting = TcpListener.Create(port);
        starting.Start();
        FleckLog.Write(LogLevel.Info, "Server started on port " + port);
        Task.Run(() => AcceptClients(starting, config));
    }

    private async Task AcceptClients(TcpListener listener, Action<IWebSocketConnection> config)
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await listener.AcceptTcpClientAsync();
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                FleckLog.Write(LogLevel.Error, "Listener failed", e);
                return;
            }
            _ = Task.Run(() => Serve(client, config));
        }
    }

    // Reads the client's upgrade request and answers it; a request that is no web-socket upgrade gets 400.
    private async Task Serve(TcpClient client, Action<IWebSocketConnection> config)
    {
        try
        {
            var address = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
            Stream stream = client.GetStream();
            if (secure)
            {
                var ssl = new SslStream(stream);
                await ssl.AuthenticateAsServerAsync(Certificate);
                stream = ssl;
            }
            string head = await ReadHead(stream);
            var key = Regex.Match(head, @"^Sec-WebSocket-Key:[ \t]*(\S+)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (!key.Success || !Regex.IsMatch(head, @"^Upgrade:[ \t]*websocket", RegexOptions.IgnoreCase | RegexOptions.Multiline))
            {
                await Answer(stream, "HTTP/1.1 400 Bad Request\r\nConnection: close\r\nContent-Length: 0\r\n\r\n");
                return;
            }
            byte[] hash = SHA1.HashData(Encoding.ASCII.GetBytes(key.Groups[1].Value + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11"));
            await Answer(stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + Convert.ToBase64String(hash) + "\r\n\r\n");
            var socket = WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));
            var connection = new WebSocketConnection(socket, (address.IsIPv4MappedToIPv6 ? address.MapToIPv4() : address).ToString());
            config(connection);
            await connection.Run();
        }
        catch (Exception e)
        {
            FleckLog.Write(LogLevel.Warn, "Client failed", e);
        }
        finally
        {
            client.Dispose();
        }
    }

    // The request head, up to its empty line, read byte by byte so that nothing of the frames after it is taken.
    private static async Task<string> ReadHead(Stream stream)
    {
        var head = new StringBuilder();
        var one = new byte[1];
        while (head.Length < 8192 && !(one[0] == '\n' && head.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal)) && await stream.ReadAsync(one, 0, 1) == 1)
        {
            head.Append((char)one[0]);
        }
        return head.ToString();
    }

    private static async Task Answer(Stream stream, string text)
    {
        byte[] data = Encoding.ASCII.GetBytes(text);
        await stream.WriteAsync(data, 0, data.Length);
        await stream.FlushAsync();
    }
}
