/*
 * Yields the runtime type handle of the MFPlayer MFP_PLAY_EVENT type.
 */
namespace A;
using System;

using MediaFoundation.MFPlayer;

internal sealed class XCC
{
    internal static RuntimeTypeHandle AB()
    {
        return typeof(MFP_PLAY_EVENT).TypeHandle;
    }
}
