namespace A;

internal sealed class IS
{
    internal static void AB(RB a)
    {
        a.CloseDevice();
    }
}
