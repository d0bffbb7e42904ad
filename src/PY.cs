namespace A;
using MelveDex.EVRPlayer;

internal sealed class PY
{
    internal static void CB(VIPplayer a)
    {
        a.RemoveAudiocallback();
    }
}
