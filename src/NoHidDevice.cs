namespace A;

internal sealed class NoHidDevice
{
    internal static RB Value;
}
