namespace A;
using MelveDex.EVRPlayer;

internal sealed class KGB
{
    internal static void AB(VIPplayer a)
    {
        a.Play();
    }
}
