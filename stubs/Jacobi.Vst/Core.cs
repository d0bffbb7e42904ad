// Stand-in for the Jacobi.Vst.Core types of VST.NET (not served by any registry): the plug-in description,
// the audio buffers handed to ProcessReplacing, the event type and the VST 2.0 command interface.
namespace Jacobi.Vst.Core
{
    using Jacobi.Vst.Core.Plugin;
    using Jacobi.Vst.Interop.Host;

    public class VstEvent
    {
    }

    public interface IVstPluginCommands20
    {
        bool ProcessEvents(VstEvent[] events);
    }

    public unsafe class VstAudioBuffer
    {
        public VstAudioBuffer(float* buffer, int sampleCount)
        {
            Buffer = buffer;
            SampleCount = sampleCount;
        }

        public float* Buffer { get; }

        public int SampleCount { get; }
    }

    public class VstPluginInfo
    {
        private readonly VstPluginCommandStub commands;

        internal VstPluginInfo(VstPluginCommandStub commands, int pluginID, int pluginVersion)
        {
            this.commands = commands;
            PluginID = pluginID;
            PluginVersion = pluginVersion;
        }

        public VstPluginFlags Flags => VstPluginFlags.CanReplacing;

        public int PluginID { get; }

        public int PluginVersion { get; }

        public int ProgramCount => 1;

        public int ParameterCount => commands.ParameterCount;
    }
}
