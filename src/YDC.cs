/*
 * Yields the runtime type handle of BitmapInfoHeader from MediaFoundation.Misc.
 */
namespace A;
using System;

using MediaFoundation.Misc;

internal sealed class YDC
{
    internal static RuntimeTypeHandle AB()
    {
        return typeof(BitmapInfoHeader).TypeHandle;
    }
}
