namespace A;
using System.Windows.Controls;
using System.Windows.Media;

internal sealed class SetSliderTicks
{
    internal static void Run(Slider slider, DoubleCollection ticks)
    {
        slider.Ticks = ticks;
    }
}
