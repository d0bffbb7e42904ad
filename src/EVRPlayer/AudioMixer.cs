using System;
using NAudio.Wave;

namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// The app's own audio output (the player's _out / plottwo / qd). The grabber callbacks of the song's tracks and the
    /// microphone write their samples here; the sound device reads the mix as an ISampleProvider, and while Recorded is
    /// set the mix also goes to Recorder. Samples are interleaved stereo floats.
    /// </summary>
    public class AudioMixer : ISampleProvider
    {
        public int Balance = 2;             // as VIPplayer.CurrentBalance: 0 left channel on both sides, 1 right, else stereo
        public int AudioTrack;              // with several tracks, only this one (AudioGrabberCallback.Track) is played
        public int AudioTrackCount;
        public float multiplyFactor = 1f;
        public float Mic1Multiplier = 1f;
        public int Recorded;
        public Player player;               // MediaFoundation: the graph renders the song itself, the mix only records it
        public AACWriter Recorder;

        readonly SampleQueue music;
        readonly SampleQueue mic;
        readonly object sync = new object();
        float volume = 1f;
        float[] micBlock = new float[0];

        public AudioMixer(int sampleRate)
        {
            WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, 2);
            music = new SampleQueue(sampleRate * 4);
            mic = new SampleQueue(sampleRate * 4);
        }

        public WaveFormat WaveFormat { get; }

        public void setVolume(float volume)
        {
            this.volume = volume;
        }

        public void Write(int track, float[] samples, int count)
        {
            if (AudioTrackCount > 1 && track >= 0 && track != AudioTrack)
            {
                return;
            }
            lock (sync)
            {
                music.Write(samples, count);
            }
        }

        public void WriteMic(float[] samples, int count)
        {
            lock (sync)
            {
                mic.Write(samples, count);
            }
        }

        public int Read(float[] buffer, int offset, int count)
        {
            if (micBlock.Length < count)
            {
                micBlock = new float[count];
            }
            lock (sync)
            {
                Array.Clear(buffer, offset, count);
                Array.Clear(micBlock, 0, count);
                music.Read(buffer, offset, count);
                mic.Read(micBlock, 0, count);
            }
            SelectChannel(buffer, offset, count, Balance);
            float gain = volume * multiplyFactor;
            for (int i = 0; i < count; i++)
            {
                float voice = micBlock[i] * Mic1Multiplier;
                buffer[offset + i] = Math.Clamp(buffer[offset + i] * gain + voice, -1f, 1f);
                micBlock[i] = Math.Clamp(voice, -1f, 1f);
            }
            if (Recorded != 0 && Recorder != null)
            {
                float[] block = new float[count];
                Array.Copy(buffer, offset, block, 0, count);
                Recorder.WriteBuffer(block);
            }
            if (player == Player.MediaFoundation)
            {
                Array.Copy(micBlock, 0, buffer, offset, count);
            }
            return count;
        }

        /// <summary>
        /// Balance of a karaoke track that holds the voice in one channel: 0 plays the left channel on both sides,
        /// 1 the right channel, any other value leaves the stereo as it is
        /// </summary>
        internal static void SelectChannel(float[] samples, int offset, int count, int balance)
        {
            if (balance != 0 && balance != 1)
            {
                return;
            }
            for (int i = offset; i + 1 < offset + count; i += 2)
            {
                float kept = samples[i + balance];
                samples[i] = kept;
                samples[i + 1] = kept;
            }
        }

        /// <summary>
        /// First in, first out; when full the oldest samples give way
        /// </summary>
        sealed class SampleQueue
        {
            readonly float[] ring;
            int start;
            int length;

            public SampleQueue(int capacity)
            {
                ring = new float[capacity];
            }

            public void Write(float[] samples, int count)
            {
                for (int i = Math.Max(0, count - ring.Length); i < count; i++)
                {
                    ring[(start + length) % ring.Length] = samples[i];
                    if (length < ring.Length)
                    {
                        length++;
                    }
                    else
                    {
                        start = (start + 1) % ring.Length;
                    }
                }
            }

            public void Read(float[] buffer, int offset, int count)
            {
                int n = Math.Min(count, length);
                for (int i = 0; i < n; i++)
                {
                    buffer[offset + i] = ring[(start + i) % ring.Length];
                }
                start = (start + n) % ring.Length;
                length -= n;
            }
        }
    }
}
