namespace A;

internal sealed class GJB
{
    internal static void AB(GM a)
    {
        a.Dispose();
    }
}
