namespace A;
using System.Threading;

internal sealed class FD
{
    // a manual-reset signal, created unset
    internal sealed class ED : EventWaitHandle
    {
        internal ED(bool a) : base(a, EventResetMode.ManualReset)
        {
        }
    }
}
