namespace A;
using Fleck;
using System.IO;
using System.Security.Cryptography.X509Certificates;

internal sealed class GIB
{
    // the server's certificate for wss (a .pfx beside the settings); without the file the server serves ws only
    internal static void AB(WebSocketServer a, string b)
    {
        if (File.Exists(b))
        {
            a.Certificate = X509CertificateLoader.LoadPkcs12FromFile(b, null);
        }
    }
}
