namespace A;
using System.Windows.Controls;

internal sealed class AsStackPanel
{
    internal static StackPanel From(object a)
    {
        return a as StackPanel;
    }
}
