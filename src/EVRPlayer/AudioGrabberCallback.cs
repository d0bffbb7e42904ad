using System;
using DirectShowLib;
using Pitch;

namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// The tap on one decoded audio track of the graph (the player's audioGrabberCallback1-4 / audioCallback1-4 and the
    /// level stages wavein, waveout, … that are the same objects): the sample grabber hands it every buffer; it lets the
    /// pitch tracker hear the track, applies balance and volume in place (silence when the track is not the one
    /// playing) and passes what is heard to the output, which plays and records it.
    /// </summary>
    public class AudioGrabberCallback : ISampleGrabberCB
    {
        const int Channels = 2;            // every graph hands the grabber stereo (decoder output / downmixer)
        const float AutoTarget = 0.1f;     // RMS level automatic volume steers to
        const float AutoMinimum = 0.25f;
        const float AutoMaximum = 4f;
        const float AutoStep = 0.2f;       // share of the way to the wanted gain taken per buffer
        const float Silence = 0.001f;      // below this RMS a buffer is not boosted

        public int Buffersize;             // frames per window handed to the pitch tracker (0: each buffer)
        public short bitpersample;
        public Guid subType;
        public Guid subformat;
        public bool IsPlaying = true;
        public int CurrentBalance = 2;     // 0: left channel on both sides, 1: right channel, other: stereo
        public float DSVolume = 100f;      // percent
        public bool HasPitch;              // the song's notes are known: muted tracks are followed too
        public bool AutoVolume;
        public int Balance;                // -100 full left, 0 centre, 100 full right
        public int Track = -1;             // number the output knows this track by (-1: always played)
        public PitchTracker Tracker;
        public AudioMixer Output;

        internal float Multiplier = 1f;    // set through Visualizer.Multiply
        float volume = 1f;
        float autoGain = 1f;
        float[] samples = new float[0];
        float[] window = new float[0];
        int windowFill;

        public void setVolume(float volume)
        {
            this.volume = volume;
        }

        public unsafe int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            bool isFloat = subType == MediaSubType.IEEE_FLOAT || subformat == MediaSubType.IEEE_FLOAT;
            int size = isFloat ? 4 : bitpersample / 8;
            if (size < 2 || size > 4 || pBuffer == IntPtr.Zero)
            {
                return 0;
            }
            int count = BufferLen / size;
            if (samples.Length < count)
            {
                samples = new float[count];
            }
            byte* data = (byte*)pBuffer;
            for (int i = 0; i < count; i++)
            {
                samples[i] = ReadSample(data + i * size, size, isFloat);
            }
            if (Tracker != null && (IsPlaying || HasPitch))
            {
                FollowPitch(count);
            }
            Level(count);
            for (int i = 0; i < count; i++)
            {
                WriteSample(data + i * size, size, isFloat, samples[i]);
            }
            if (IsPlaying && Output != null)
            {
                Output.Write(Track, samples, count);
            }
            return 0;
        }

        void Level(int count)
        {
            AudioMixer.SelectChannel(samples, 0, count, CurrentBalance);
            float gain = IsPlaying ? volume * Multiplier * DSVolume / 100f : 0f;
            if (AutoVolume && IsPlaying)
            {
                double sum = 0;
                for (int i = 0; i < count; i++)
                {
                    sum += samples[i] * samples[i];
                }
                float rms = count > 0 ? (float)Math.Sqrt(sum / count) : 0f;
                if (rms > Silence)
                {
                    autoGain += (Math.Clamp(AutoTarget / rms, AutoMinimum, AutoMaximum) - autoGain) * AutoStep;
                }
                gain *= autoGain;
            }
            float left = Balance > 0 ? 1f - Balance / 100f : 1f;
            float right = Balance < 0 ? 1f + Balance / 100f : 1f;
            for (int i = 0; i < count; i++)
            {
                samples[i] = Math.Clamp(samples[i] * gain * (i % Channels == 0 ? left : right), -1f, 1f);
            }
        }

        unsafe void FollowPitch(int count)
        {
            int frames = count / Channels;
            int size = Buffersize > 0 ? Buffersize : frames;
            if (window.Length != size)
            {
                window = new float[size];
                windowFill = 0;
            }
            for (int f = 0; f < frames; f++)
            {
                window[windowFill++] = (samples[f * Channels] + samples[f * Channels + 1]) / 2f;
                if (windowFill == size)
                {
                    fixed (float* p = window)
                    {
                        Tracker.PitchManager(p, size);
                    }
                    windowFill = 0;
                }
            }
        }

        static unsafe float ReadSample(byte* p, int size, bool isFloat)
        {
            if (isFloat)
            {
                return *(float*)p;
            }
            switch (size)
            {
                case 2:
                    return *(short*)p / 32768f;
                case 3:
                    return ((p[2] << 24) | (p[1] << 16) | (p[0] << 8)) / 2147483648f;
                default:
                    return *(int*)p / 2147483648f;
            }
        }

        static unsafe void WriteSample(byte* p, int size, bool isFloat, float value)
        {
            if (isFloat)
            {
                *(float*)p = value;
                return;
            }
            switch (size)
            {
                case 2:
                    *(short*)p = (short)(value * 32767f);
                    break;
                case 3:
                    int v = (int)(value * 8388607f);
                    p[0] = (byte)v;
                    p[1] = (byte)(v >> 8);
                    p[2] = (byte)(v >> 16);
                    break;
                default:
                    *(int*)p = (int)(value * 2147483647.0);
                    break;
            }
        }
    }
}
