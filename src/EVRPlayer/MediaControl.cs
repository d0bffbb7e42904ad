using MelveDex.EVRPlayer;

namespace MelveDex
{
    internal static class MediaControl
    {
        /// <summary>
        /// Closes the webcam the player shows, so that a song can be opened in its place
        /// </summary>
        internal static void CloseMedia(VIPplayer player)
        {
            VIPplayer.StopMultipleCamera(player);
        }
    }
}
