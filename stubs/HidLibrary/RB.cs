// Stand-in for HidLibrary's HidDevice (merged into the obfuscated build as A.RB) and its
// ReadReportCallback delegate (RB.OB), doing the real work through HidSharp.
namespace A;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using HidSharp;

internal sealed class RB
{
    internal delegate void OB(VB report);

    private readonly HidDevice device;

    private HidStream stream;

    internal RB(HidDevice device)
    {
        this.device = device;
    }

    // Opens the device; as with HidLibrary a failure is not thrown but shows up as a failed read.
    internal void AB()
    {
        try
        {
            stream = device.Open();
            stream.ReadTimeout = Timeout.Infinite;
        }
        catch (IOException)
        {
            stream = null;
        }
        catch (UnauthorizedAccessException)
        {
            stream = null;
        }
    }

    // Reads one input report in the background and hands it to the callback.
    internal void AB(OB callback)
    {
        Task.Run(() => callback(ReadReport()));
    }

    private VB ReadReport()
    {
        HidStream current = stream;
        if (current == null)
        {
            return new VB(VB.ReadStatus.NotConnected, new byte[0]);
        }
        try
        {
            byte[] buffer = new byte[device.GetMaxInputReportLength()];
            int count = current.Read(buffer, 0, buffer.Length);
            Array.Resize(ref buffer, count);
            return new VB(VB.ReadStatus.Success, buffer);
        }
        catch (Exception e) when (e is IOException || e is TimeoutException || e is ObjectDisposedException)
        {
            return new VB(VB.ReadStatus.ReadError, new byte[0]);
        }
    }

    internal void CloseDevice()
    {
        HidStream current = stream;
        stream = null;
        if (current != null)
        {
            current.Dispose();
        }
    }
}
