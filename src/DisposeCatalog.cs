namespace A;

internal sealed class DisposeCatalog
{
    internal static void Run(GM catalog)
    {
        catalog.Dispose();
    }
}
