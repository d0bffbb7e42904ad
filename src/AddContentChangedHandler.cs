namespace A;
using System.Windows;
using MelveDex;

internal sealed class AddContentChangedHandler
{
    internal static void Run(MyLabel label, DependencyPropertyChangedEventHandler handler)
    {
        label.ContentChanged += handler;
    }
}
