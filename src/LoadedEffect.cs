namespace MelveDex
{
    using Jacobi.Vst.Interop.Host;

    // A VST effect the player has loaded: its name and file, whether it works on the microphone or the music,
    // and the plug-in context that processes the sound.
    public class LoadedEffect
    {
        public string Name;
        public string Path;
        public EffectType Type;
        public VstPluginContext Effect;
    }

    // A VST plug-in found in the VST folders that is not loaded: the effect window lists it to be added.
    public class EffectInfo
    {
        public string Name;
        public string Path;
    }

    // Whether a loaded effect works on the microphone or on the music.
    public enum EffectType
    {
        MicEffect = 0,
        MusicEffect = 1
    }
}
