namespace A;
using System.Windows;
using MelveDex;

internal sealed class XFB
{
    internal static void AB(MyLabel a, DependencyPropertyChangedEventHandler b)
    {
        a.ContentChanged += b;
    }
}
