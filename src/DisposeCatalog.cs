namespace A;

internal sealed class DisposeCatalog
{
    internal static void Run(GM a)
    {
        a.Dispose();
    }
}
