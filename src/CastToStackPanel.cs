namespace A;
using System.Windows.Controls;

internal sealed class CastToStackPanel
{
    internal static StackPanel From(object value)
    {
        return (StackPanel)value;
    }
}
