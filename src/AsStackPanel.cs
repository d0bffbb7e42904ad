namespace A;
using System.Windows.Controls;

internal sealed class AsStackPanel
{
    internal static StackPanel From(object value)
    {
        return value as StackPanel;
    }
}
