/*
 * Yields the runtime type handle of the OutlinedText type.
 */
namespace A;
using System;

internal sealed class ZGC
{
    internal static RuntimeTypeHandle AB()
    {
        return typeof(OutlinedText).TypeHandle;
    }
}
