namespace A;
using System.Windows;

internal sealed class MViewModel
{
    internal static object GetInstanceOfMViewmodel(Window a)
    {
        return a;
    }

    internal static void FreeResources(OutlinedText a)
    {
        a.Dispose();
    }
}
