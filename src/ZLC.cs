/*
 * Yields the runtime type handle of the OpCodes class from System.Reflection.Emit.
 */
namespace A;
using System;
using System.Reflection.Emit;

internal sealed class ZLC
{
    internal static RuntimeTypeHandle AB()
    {
        return typeof(OpCodes).TypeHandle;
    }

}
