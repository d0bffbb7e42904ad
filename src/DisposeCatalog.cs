namespace A;

internal sealed class DisposeCatalog
{
    internal static void Run(MusicState catalog)
    {
        catalog.Dispose();
    }
}
