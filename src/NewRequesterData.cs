namespace A;
using MelveDex;

internal sealed class NewRequesterData
{
    internal static RequesterData Create(int a, string b)
    {
        return new RequesterData(a, b);
    }
}
