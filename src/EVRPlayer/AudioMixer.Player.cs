namespace MelveDex.EVRPlayer
{
    public partial class AudioMixer
    {
        /// <summary>
        /// At application exit: ends the recording so the files are closed
        /// </summary>
        public void OnApplicationClose(VIPplayer player)
        {
            Recorded = 0;
            player.StopRecord();
        }
    }
}
