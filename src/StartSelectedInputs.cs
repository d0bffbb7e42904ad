namespace A;
using MelveDex.EVRPlayer;

// the new player takes the inputs the settings select: the microphone and the line-in
internal sealed class StartSelectedInputs
{
    internal static void Run(VIPplayer player)
    {
        if (player.pi.MicSelected)
        {
            player.MicStart();
        }
        if (player.pi.LineinSelected)
        {
            player.LineInStart();
        }
    }
}
