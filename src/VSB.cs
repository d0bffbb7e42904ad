namespace A;

internal sealed class VSB
{
    internal static string AB;
}
