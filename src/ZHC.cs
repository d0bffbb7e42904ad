/*
 * Yields the runtime type handle of System.Boolean, the bool type.
 */
namespace A;
using System;

internal sealed class ZHC
{
    internal static RuntimeTypeHandle AB()
    {
        return typeof(bool).TypeHandle;
    }
}
