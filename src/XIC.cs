namespace A;
internal sealed class XIC
{
    internal static nuint AB(NL[] a)
    {
        return (nuint)a.Length;
    }
}
