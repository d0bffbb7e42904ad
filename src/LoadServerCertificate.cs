namespace A;
using Fleck;
using System.IO;
using System.Security.Cryptography.X509Certificates;

internal sealed class LoadServerCertificate
{
    // the server's certificate for wss (a .pfx beside the settings); without the file the server serves ws only
    internal static void Run(WebSocketServer server, string path)
    {
        if (File.Exists(path))
        {
            server.Certificate = X509CertificateLoader.LoadPkcs12FromFile(path, null);
        }
    }
}
