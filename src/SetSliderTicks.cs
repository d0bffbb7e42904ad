namespace A;
using System.Windows.Controls;
using System.Windows.Media;

internal sealed class SetSliderTicks
{
    internal static void Run(Slider a, DoubleCollection b)
    {
        a.Ticks = b;
    }
}
