/*
 * Yields the runtime type handle of DirectShowLib's VideoInfoHeader structure.
 */
namespace A;
using System;
using DirectShowLib;

internal sealed class WVB
{
    internal static RuntimeTypeHandle AB()
    {
        return typeof(VideoInfoHeader).TypeHandle;
    }

}
