/*
 * Yields the runtime type handle of DirectShowLib's BitmapInfo type.
 */
namespace A;
using System;

using DirectShowLib;

internal sealed class XFC
{
    internal static RuntimeTypeHandle AB()
    {
        return typeof(BitmapInfo).TypeHandle;
    }
}
