namespace A;
using MelveDex;
using MelveDex.EVRPlayer;

internal sealed class MGB
{
    internal static GridBackGroundEventArgs AB(BackGround a)
    {
        return new GridBackGroundEventArgs(a);
    }
}
