// Stand-in for DirectShowLib's helper classes DsFindPin, DsUtils, DsError and DsDevice.
namespace DirectShowLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    public static class DsFindPin
    {
        public static IPin ByDirection(IBaseFilter vSource, PinDirection vDir, int iIndex)
        {
            int found = 0;
            foreach (Pin pin in Pin.Of(vSource))
            {
                if (pin.Direction == vDir && found++ == iIndex)
                {
                    return pin;
                }
            }
            return null;
        }

        public static IPin ByConnectionStatus(IBaseFilter vSource, PinConnectedStatus vStat, int iIndex)
        {
            int found = 0;
            foreach (Pin pin in Pin.Of(vSource))
            {
                bool wanted = vStat == PinConnectedStatus.Unconnected ? pin.ConnectedTo == null : pin.ConnectedTo != null;
                if (wanted && found++ == iIndex)
                {
                    return pin;
                }
            }
            return null;
        }
    }

    public static class DsUtils
    {
        public static void FreeAMMediaType(AMMediaType mt)
        {
            if (mt == null)
            {
                return;
            }
            if (mt.formatPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(mt.formatPtr);
                mt.formatPtr = IntPtr.Zero;
            }
            mt.formatSize = 0;
        }
    }

    public static class DsError
    {
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }
        }
    }

    // A device of a DirectShow category (audio renderers, capture devices). The device enumerator of Windows
    // is not rebuilt: no category holds a device here.
    public class DsDevice : IDisposable
    {
        private DsDevice(IMoniker mon, string name)
        {
            Mon = mon;
            Name = name;
        }

        public IMoniker Mon { get; private set; }

        public string Name { get; private set; }

        public static DsDevice[] GetDevicesOfCat(Guid FilterCategory)
        {
            return new DsDevice[0];
        }

        public void Dispose()
        {
            Mon = null;
            Name = null;
        }
    }
}
