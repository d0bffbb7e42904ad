/*
 * Yields the runtime type handle of the MFPlayer MFP_PAUSE_EVENT type.
 */
namespace A;
using System;
using MediaFoundation.MFPlayer;

internal sealed class YCC {
    internal static RuntimeTypeHandle AB() {
        return typeof(MFP_PAUSE_EVENT).TypeHandle;
    }
}
