namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// What StartRecord writes (Config.RecordOption): the mix, the voices apart (microphone and music files), or both
    /// </summary>
    public enum AudioRecording
    {
        AR_MICSVOCALS,
        AR_VOCALS,
        AR_ALL
    }
}
