namespace A;

internal sealed class ETB
{
    internal static RB AB;
}
