// Stand-in for HidLibrary's HidDevice and its ReadReportCallback delegate, doing the real work
// through HidSharp.
namespace HidLibrary;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using HidSharp;

internal delegate void ReadReportCallback(HidReport report);

internal sealed class HidDevice
{
    private readonly HidSharp.HidDevice device;

    private HidStream stream;

    internal HidDevice(HidSharp.HidDevice device)
    {
        this.device = device;
    }

    // Opens the device; as with HidLibrary a failure is not thrown but shows up as a failed read.
    internal void OpenDevice()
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
    internal void ReadReport(ReadReportCallback callback)
    {
        Task.Run(() => callback(ReadReport()));
    }

    private HidReport ReadReport()
    {
        HidStream current = stream;
        if (current == null)
        {
            return new HidReport(HidDeviceData.ReadStatus.NotConnected, new byte[0]);
        }
        try
        {
            byte[] buffer = new byte[device.GetMaxInputReportLength()];
            int count = current.Read(buffer, 0, buffer.Length);
            Array.Resize(ref buffer, count);
            return new HidReport(HidDeviceData.ReadStatus.Success, buffer);
        }
        catch (Exception e) when (e is IOException || e is TimeoutException || e is ObjectDisposedException)
        {
            return new HidReport(HidDeviceData.ReadStatus.ReadError, new byte[0]);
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
