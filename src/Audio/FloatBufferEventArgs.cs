namespace NAudio.Wave;
using System;

// A block of processed microphone samples (left channel, float) with its peak level.
public sealed unsafe class FloatBufferEventArgs : EventArgs
{
    public FloatBufferEventArgs(float* buffer, int frames, float level)
    {
        Buffer = buffer;
        Frames = frames;
        Level = level;
    }

    public float* Buffer { get; }

    public int Frames { get; }

    public float Level { get; }
}
