namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// VST unique ids (PluginInfo.PluginID) of the microphone effects that follow the song's notes: the mda plug-ins
    /// </summary>
    public enum PredefinePlugin
    {
        MDA_Talkbox = 0x6D646126, // 'mda&'
        MDA_Vocoder = 0x6D646159  // 'mdaY'
    }
}
