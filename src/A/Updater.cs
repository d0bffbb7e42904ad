namespace A;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;

// The updater of UpdateTimer_Tick: IsNewerVersionAvailable() asks the update server (Settings.UpdateServer)
// whether a newer version than this program is there, DownloadAndRunSetup() fetches that version's setup and
// starts it once Windows finds its Authenticode signature valid (WinVerifyTrust); an unsigned or altered setup
// is deleted and not run.
internal sealed class Updater
{
    private string setup;

    internal bool IsNewerVersionAvailable()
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

    internal void DownloadAndRunSetup()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(setup).LocalPath));
        using (WebClient client = new WebClient())
        {
            client.DownloadFile(setup, file);
        }
        if (!Signed(file))
        {
            File.Delete(file);
            return;
        }
        Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct TrustFile { public int cbStruct; public string path; public IntPtr file, knownSubject; }

    [StructLayout(LayoutKind.Sequential)]
    private struct TrustData { public int cbStruct; public IntPtr policyData, sipData; public int ui, revocation, choice; public IntPtr file; public int stateAction; public IntPtr state, url; public int flags, context; public IntPtr settings; }

    [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
    private static extern int WinVerifyTrust(IntPtr window, ref Guid action, ref TrustData data);

    // WinVerifyTrust with the generic Authenticode action (WINTRUST_ACTION_GENERIC_VERIFY_V2), no UI, for one file
    private static bool Signed(string path)
    {
        TrustFile info = new TrustFile { cbStruct = Marshal.SizeOf<TrustFile>(), path = path };
        IntPtr pointer = Marshal.AllocHGlobal(info.cbStruct);
        try
        {
            Marshal.StructureToPtr(info, pointer, false);
            TrustData data = new TrustData { cbStruct = Marshal.SizeOf<TrustData>(), ui = 2, choice = 1, file = pointer };
            Guid action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
            return WinVerifyTrust(IntPtr.Zero, ref action, ref data) == 0;
        }
        finally
        {
            Marshal.DestroyStructure<TrustFile>(pointer);
            Marshal.FreeHGlobal(pointer);
        }
    }
}
