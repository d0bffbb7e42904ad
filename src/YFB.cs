namespace A;
using System.Windows.Controls;
using System.Windows.Media;

internal sealed class YFB
{
    internal static void AB(Slider a, DoubleCollection b)
    {
        a.Ticks = b;
    }
}
