namespace A;
using System.Windows.Controls;

internal sealed class GBC
{
    internal static StackPanel AB(object a)
    {
        return (StackPanel)a;
    }
}
