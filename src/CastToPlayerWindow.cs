namespace A;
using System.Windows;

internal sealed class CastToPlayerWindow
{
    internal static PlayerWindow From(Window window)
    {
        return (PlayerWindow)window;
    }
}
