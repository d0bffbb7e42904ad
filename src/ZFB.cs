namespace A;
using System.Windows.Controls;

internal sealed class ZFB
{
    internal static void AB(Slider a, bool b)
    {
        a.IsSnapToTickEnabled = b;
    }
}
