namespace MelveDex;
using System;
using System.Collections.Generic;
using Jacobi.Vst.Core;
using Jacobi.Vst.Interop.Host;

// The input and output channel buffers a VST effect chain processes (WasapiMicOut's microphone path, the player's
// microphone and song): pinned float arrays handed to the plug-ins as VstAudioBuffers.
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

    // Runs the chain's effects in their order over interleaved stereo samples, in place, as WasapiMicOut does:
    // per block the block size, then Input and Output in turn; the result lies where the count's parity leaves it.
    // The chain is locked while it runs: whoever changes it (or disposes an effect in it) takes the effect out first.
    internal void Process(List<VstPluginContext> chain, float[] samples, int offset, int count)
    {
        lock (chain)
        {
            for (int start = 0; start < count / 2 && chain.Count > 0; start += SamplesPerChannel)
            {
                int frames = Math.Min(SamplesPerChannel, count / 2 - start);
                for (int i = 0; i < frames; i++)
                {
                    Input[0].Buffer[i] = samples[offset + 2 * (start + i)];
                    Input[1].Buffer[i] = samples[offset + 2 * (start + i) + 1];
                }
                int processed = 0;
                foreach (VstPluginContext effect in chain)
                {
                    if (effect == null)
                        continue;
                    effect.PluginCommandStub.SetBlockSize(frames);
                    if (processed++ % 2 == 0)
                        effect.PluginCommandStub.ProcessReplacing(Input, Output);
                    else effect.PluginCommandStub.ProcessReplacing(Output, Input);
                }
                VstAudioBuffer[] result = processed % 2 == 0 ? Input : Output;
                for (int i = 0; i < frames; i++)
                {
                    samples[offset + 2 * (start + i)] = result[0].Buffer[i];
                    samples[offset + 2 * (start + i) + 1] = result[1].Buffer[i];
                }
            }
        }
    }
}
