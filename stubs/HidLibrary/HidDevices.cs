// Stand-in for HidLibrary's HidDevices: lists the connected HID devices of one vendor and the given
// products through HidSharp.
namespace HidLibrary;
using System.Collections.Generic;
using System.Linq;
using HidSharp;

internal sealed class HidDevices
{
    internal static IEnumerable<HidDevice> Enumerate(int vendorId, params int[] productIds)
    {
        return DeviceList.Local.GetHidDevices(vendorId).Where(device => productIds.Contains(device.ProductID)).Select(device => new HidDevice(device));
    }
}
