namespace A;
using MelveDex.EVRPlayer;

// the new player takes the inputs the settings select: the microphone and the line-in
internal sealed class StartSelectedInputs
{
    internal static void Run(VIPplayer a)
    {
        if (a.pi.MicSelected)
        {
            a.MicStart();
        }
        if (a.pi.LineinSelected)
        {
            a.LineInStart();
        }
    }
}
