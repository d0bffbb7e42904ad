namespace A;
using System.Windows;
using MelveDex;

internal sealed class AddContentChangedHandler
{
    internal static void Run(MyLabel a, DependencyPropertyChangedEventHandler b)
    {
        a.ContentChanged += b;
    }
}
