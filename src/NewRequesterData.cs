namespace A;
using MelveDex;

internal sealed class NewRequesterData
{
    internal static RequesterData Create(int number, string name)
    {
        return new RequesterData(number, name);
    }
}
