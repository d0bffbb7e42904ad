namespace A;
using HidLibrary;

internal sealed class IS
{
    internal static void AB(HidDevice a)
    {
        a.CloseDevice();
    }
}
