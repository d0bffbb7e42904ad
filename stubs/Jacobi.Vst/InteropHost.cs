// Stand-in for Jacobi.Vst.Interop.Host of VST.NET (not served by any registry). A plug-in host is not rebuilt:
// no native VST DLL is loaded. A context stands for the plug-in file it was created for; its command stub passes
// audio through unchanged and keeps the program, chunks and parameters it is given and returns them.
namespace Jacobi.Vst.Interop.Host
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using Jacobi.Vst.Core;
    using Jacobi.Vst.Core.Host;

    public class VstPluginContext : IDisposable
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        private VstPluginContext(string pluginPath)
        {
            PluginCommandStub = new VstPluginCommandStub();
            PluginInfo = new VstPluginInfo(PluginCommandStub, FourCharacterCode(Path.GetFileNameWithoutExtension(pluginPath)), FileVersion(pluginPath));
        }

        public VstPluginCommandStub PluginCommandStub { get; }

        public VstPluginInfo PluginInfo { get; }

        public static VstPluginContext Create(string pluginPath, IVstHostCommandStub hostCommandStub)
        {
            if (!File.Exists(pluginPath))
                throw new FileNotFoundException("VST plug-in not found.", pluginPath);
            VstPluginContext context = new VstPluginContext(pluginPath);
            hostCommandStub.PluginContext = context;
            return context;
        }

        public void Set<T>(string key, T value)
        {
            properties[key] = value;
        }

        public void Dispose()
        {
            properties.Clear();
        }

        // The plug-in's unique id cannot be read without loading it: the first four characters of its file name
        // stand for it, so presets saved for a plug-in file are accepted again for the same file.
        private static int FourCharacterCode(string name)
        {
            byte[] code = Encoding.ASCII.GetBytes(name.PadRight(4).Substring(0, 4));
            return (code[0] << 24) | (code[1] << 16) | (code[2] << 8) | code[3];
        }

        private static int FileVersion(string pluginPath)
        {
            FileVersionInfo version = FileVersionInfo.GetVersionInfo(pluginPath);
            return version.FileMajorPart * 1000 + version.FileMinorPart * 100 + version.FileBuildPart;
        }
    }

    public class VstPluginCommandStub : IVstPluginCommands20
    {
        private readonly List<float> parameters = new List<float>();
        private readonly byte[][] chunks = { new byte[0], new byte[0] };
        private int blockSize;
        private bool settingProgram;

        internal int ParameterCount => parameters.Count;

        // Opening, the sample rate, suspend/resume and start/stop change nothing in a pass-through.
        public void Open()
        {
        }

        public void SetBlockSize(int blockSize)
        {
            this.blockSize = blockSize;
        }

        public void SetSampleRate(float sampleRate)
        {
        }

        public void MainsChanged(bool onoff)
        {
        }

        public int StartProcess()
        {
            return 0;
        }

        public int StopProcess()
        {
            return 0;
        }

        // Passes audio through unchanged: each input channel is copied to the output channel of the same index.
        public unsafe void ProcessReplacing(VstAudioBuffer[] inputs, VstAudioBuffer[] outputs)
        {
            for (int channel = 0; channel < inputs.Length && channel < outputs.Length; channel++)
            {
                int count = Math.Min(inputs[channel].SampleCount, outputs[channel].SampleCount);
                if (blockSize > 0)
                    count = Math.Min(count, blockSize);
                Buffer.MemoryCopy(inputs[channel].Buffer, outputs[channel].Buffer, (long)count * sizeof(float), (long)count * sizeof(float));
            }
        }

        // A pass-through plug-in takes no events: as a VST plug-in that ignores them, it answers false.
        public bool ProcessEvents(VstEvent[] events)
        {
            return false;
        }

        public bool BeginSetProgram()
        {
            if (settingProgram)
                return false;
            settingProgram = true;
            return true;
        }

        public bool EndSetProgram()
        {
            if (!settingProgram)
                return false;
            settingProgram = false;
            return true;
        }

        public string GetProgramName()
        {
            return string.Empty;
        }

        public int SetChunk(byte[] data, bool isPreset)
        {
            chunks[isPreset ? 1 : 0] = (byte[])data.Clone();
            return data.Length;
        }

        public byte[] GetChunk(bool isPreset)
        {
            return (byte[])chunks[isPreset ? 1 : 0].Clone();
        }

        public void SetParameter(int index, float value)
        {
            while (parameters.Count <= index)
                parameters.Add(0f);
            parameters[index] = value;
        }

        public float GetParameter(int index)
        {
            return index < parameters.Count ? parameters[index] : 0f;
        }
    }
}
