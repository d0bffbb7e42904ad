// Stand-in for Fleck's WebSocketServer (merged into the obfuscated build as A.WN): a web-socket
// server on .NET's HttpListener. It listens on every address of the port; the location only gives
// the scheme: "wss" needs a Certificate, and HttpListener serves https with the certificate bound
// to the port in Windows (netsh http add sslcert ipport=0.0.0.0:PORT certhash=THUMBPRINT ...).
namespace A;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

internal sealed class WN
{
    private readonly int port;

    private readonly bool secure;

    internal WN(int port, string location)
    {
        this.port = port;
        secure = new Uri(location).Scheme == "wss";
    }

    internal X509Certificate2 Certificate { get; set; }

    // Starts listening; each client that connects is handed to config, which sets its handlers.
    // A second start while the port is taken throws, as a second bind does, and the first keeps serving.
    internal void AB(Action<CN> config)
    {
        if (secure && Certificate == null)
        {
            RM.Write(QM.Error, "Scheme cannot be 'wss' without a Certificate");
            return;
        }
        var starting = new HttpListener();
        starting.Prefixes.Add((secure ? "https" : "http") + "://+:" + port + "/");
        starting.Start();
        RM.Write(QM.Info, "Server started on port " + port);
        Task.Run(() => AcceptClients(starting, config));
    }

    private static async Task AcceptClients(HttpListener listener, Action<CN> config)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
            {
                RM.Write(QM.Error, "Listener failed", e);
                return;
            }
            _ = Task.Run(() => Serve(context, config));
        }
    }

    private static async Task Serve(HttpListenerContext context, Action<CN> config)
    {
        if (!context.Request.IsWebSocketRequest)
        {
            context.Response.StatusCode = 400;
            context.Response.Close();
            return;
        }
        try
        {
            var socketContext = await context.AcceptWebSocketAsync(null);
            var connection = new CN(socketContext.WebSocket, context.Request.RemoteEndPoint.Address.ToString());
            config(connection);
            await connection.Run();
        }
        catch (Exception e)
        {
            RM.Write(QM.Warn, "Client failed", e);
        }
    }
}
