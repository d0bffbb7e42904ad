// Stand-in for HidLibrary's HidDevices (merged into the obfuscated build as A.FC): lists the
// connected HID devices of one vendor and the given products through HidSharp.
namespace A;
using System.Collections.Generic;
using System.Linq;
using HidSharp;

internal sealed class FC
{
    internal static IEnumerable<RB> AB(int a, int[] b)
    {
        return DeviceList.Local.GetHidDevices(a).Where(device => b.Contains(device.ProductID)).Select(device => new RB(device));
    }
}
