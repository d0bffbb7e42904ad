namespace A;
using System.Windows;

internal sealed class VAC
{
    internal static BG AB(Window a)
    {
        return (BG)a;
    }
}
