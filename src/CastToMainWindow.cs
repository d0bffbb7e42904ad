namespace A;
using System.Windows;

internal sealed class CastToMainWindow
{
    internal static BG From(Window window)
    {
        return (BG)window;
    }
}
