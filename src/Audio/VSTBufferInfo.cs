namespace MelveDex;
using System;
using Jacobi.Vst.Core;

// The input and output channel buffers a VST effect chain processes (WasapiMicOut's microphone path):
// pinned float arrays handed to the plug-ins as VstAudioBuffers.
internal sealed unsafe class VSTBufferInfo
{
    // samples per channel: more than one WASAPI buffer holds
    private const int SamplesPerChannel = 65536;

    private readonly float[][] samples;

    internal readonly VstAudioBuffer[] Input;

    internal readonly VstAudioBuffer[] Output;

    private VSTBufferInfo(int inputs, int outputs)
    {
        samples = new float[inputs + outputs][];
        Input = Create(0, inputs);
        Output = Create(inputs, outputs);
    }

    internal static VSTBufferInfo ForProcessing(int inputs, int outputs)
    {
        return new VSTBufferInfo(inputs, outputs);
    }

    private VstAudioBuffer[] Create(int first, int count)
    {
        VstAudioBuffer[] buffers = new VstAudioBuffer[count];
        for (int i = 0; i < count; i++)
        {
            samples[first + i] = GC.AllocateArray<float>(SamplesPerChannel, true);
            fixed (float* start = samples[first + i])
            {
                buffers[i] = new VstAudioBuffer(start, SamplesPerChannel);
            }
        }
        return buffers;
    }
}
