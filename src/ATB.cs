namespace A;
using System.Windows.Threading;

internal sealed class ATB
{
    internal static DispatcherPriority AB(int a)
    {
        return (DispatcherPriority)a;
    }
}
