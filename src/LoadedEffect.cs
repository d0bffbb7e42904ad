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

    // The effect window names the two kinds MicEffect/MusicEffect, the effect list microphone/music.
    public enum EffectType
    {
        MicEffect = 0,
        MusicEffect = 1,
        microphone = MicEffect,
        music = MusicEffect
    }
}
