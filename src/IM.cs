namespace A;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

// The updater of UpdateTimer_Tick: AB() asks the update server (Settings.UpdateServer) whether a newer version
// than this program is there, dej() fetches that version's setup and starts it; it takes the setup only over https
// from the update server's own host, so no address the version file names elsewhere hands in a program to run.
internal sealed class IM
{
    private string setup;

    internal bool AB()
    {
        try
        {
            using (WebClient client = new WebClient())
            {
                string[] lines = client.DownloadString(MelveDex.Properties.Settings.Default.UpdateServer).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                setup = lines[1].Trim();
                return new Version(lines[0].Trim()) > Assembly.GetExecutingAssembly().GetName().Version;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    internal void dej()
    {
        Uri address = new Uri(setup);
        if (address.Scheme != Uri.UriSchemeHttps || address.Host != new Uri(MelveDex.Properties.Settings.Default.UpdateServer).Host)
        {
            return;
        }
        string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(address.LocalPath));
        using (WebClient client = new WebClient())
        {
            client.DownloadFile(setup, file);
        }
        Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
    }
}
