/*
 * Yields the runtime type handle of the MFPlayer MFP_STOP_EVENT type.
 */
namespace A;
using System;
using MediaFoundation.MFPlayer;

internal sealed class ZCC
{
    internal static RuntimeTypeHandle AB()
    {
        return typeof(MFP_STOP_EVENT).TypeHandle;
    }

}
