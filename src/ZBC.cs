namespace A;
using System.Windows.Controls;

internal sealed class ZBC
{
    internal static StackPanel AB(object a)
    {
        return a as StackPanel;
    }
}
