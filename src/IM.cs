namespace A;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

// The updater of UpdateTimer_Tick: AB() asks the update server (Settings.UpdateServer) whether a newer version
// than this program is there, dej() fetches that version's setup and starts it.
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
        string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(setup).LocalPath));
        using (WebClient client = new WebClient())
        {
            client.DownloadFile(setup, file);
        }
        Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
    }
}
