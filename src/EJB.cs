namespace A;
using MelveDex;

internal sealed class EJB
{
    internal static RequesterData AB(int a, string b)
    {
        return new RequesterData(a, b);
    }
}
