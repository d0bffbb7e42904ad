using System;
using System.Collections.Generic;
using Jacobi.Vst.Interop.Host;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// The app's own audio output (the player's _out / plottwo). The grabber callbacks of the song's tracks and the
    /// microphone write their samples here; the sound device reads the mix as an ISampleProvider, and while Recorded is
    /// set the song with the microphone goes to Recorder as it arrives. Samples are interleaved stereo floats.
    /// </summary>
    public class AudioMixer : ISampleProvider
    {
        public int Balance = 2;             // as VIPplayer.CurrentBalance: 0 left channel on both sides, 1 right, else stereo
        public int AudioTrack;              // with several tracks, only this one (AudioGrabberCallback.Track) is taken
        public int AudioTrackCount;
        public float multiplyFactor = 1f;
        public float Mic1Multiplier = 1f;
        public float RecordMultiplier = 1f;  // level of the recording (the record volume slider)
        public int Recorded;
        public Player player;               // MediaFoundation: the graph renders the song itself, the mix only records it
        public AACWriter Recorder;
        public int Tempo;                   // the song's beats per minute, as the player was given it
        public float Peak;                  // level of the last block of the song written (1 = full scale)
        public readonly List<VstPluginContext> MusicEffect = new List<VstPluginContext>();  // the VST effects on the song, in order

        readonly SampleQueue music;
        readonly SampleQueue mic;
        readonly SampleQueue micToRecord;
        readonly object sync = new object();
        float volume = 1f;
        float[] micBlock = new float[0];
        readonly SmbPitchShiftingSampleProvider pitch;
        readonly VSTBufferInfo musicBuffers = VSTBufferInfo.ForProcessing(2, 2);

        public AudioMixer(int sampleRate)
        {
            WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, 2);
            music = new SampleQueue(sampleRate * 4);
            mic = new SampleQueue(sampleRate * 4);
            micToRecord = new SampleQueue(sampleRate * 4);
            pitch = new SmbPitchShiftingSampleProvider(new MusicSource(this));
        }

        // the song transposed by this frequency factor (1 = as recorded; a semitone is 2^(1/12)); the microphones are not
        public float PitchFactor
        {
            get { return pitch.PitchFactor; }
            set { pitch.PitchFactor = value; }
        }

        public WaveFormat WaveFormat { get; }

        public void setVolume(float volume)
        {
            this.volume = volume;
        }

        // the application closes: the recording in progress ends and its files are closed
        public void OnApplicationClose(VIPplayer player)
        {
            Recorded = 0;
            player.StopRecord();
        }

        public void Write(int track, float[] samples, int count)
        {
            if (AudioTrackCount > 1 && track >= 0 && track != AudioTrack)
            {
                return;
            }
            float peak = 0f;
            for (int i = 0; i < count; i++)
            {
                peak = Math.Max(peak, Math.Abs(samples[i]));
            }
            Peak = peak;
            lock (sync)
            {
                if (player == Player.MediaPlay)
                {
                    music.Write(samples, count);
                }
                if (Recorded != 0 && Recorder != null)
                {
                    float[] block = new float[count];
                    Array.Copy(samples, block, count);
                    Level(block, 0, count);
                    float[] voice = new float[count];
                    micToRecord.Read(voice, 0, count);
                    for (int i = 0; i < count; i++)
                    {
                        block[i] = Math.Clamp((block[i] + voice[i] * Mic1Multiplier) * RecordMultiplier, -1f, 1f);
                    }
                    Recorder.WriteBuffer(block);
                }
            }
        }

        public void WriteMic(float[] samples, int count)
        {
            lock (sync)
            {
                mic.Write(samples, count);
                if (Recorded != 0)
                {
                    micToRecord.Write(samples, count);
                }
            }
        }

        public int Read(float[] buffer, int offset, int count)
        {
            if (micBlock.Length < count)
            {
                micBlock = new float[count];
            }
            Array.Clear(buffer, offset, count);
            Array.Clear(micBlock, 0, count);
            lock (sync)
            {
                if (pitch.PitchFactor == 1f)
                {
                    music.Read(buffer, offset, count);
                }
                else
                {
                    pitch.Read(buffer, offset, count);
                }
                mic.Read(micBlock, 0, count);
            }
            musicBuffers.Process(MusicEffect, buffer, offset, count);
            Level(buffer, offset, count);
            for (int i = 0; i < count; i++)
            {
                buffer[offset + i] = Math.Clamp(buffer[offset + i] + micBlock[i] * Mic1Multiplier, -1f, 1f);
            }
            return count;
        }

        void Level(float[] samples, int offset, int count)
        {
            SelectChannel(samples, offset, count, Balance);
            float gain = volume * multiplyFactor;
            for (int i = offset; i < offset + count; i++)
            {
                samples[i] *= gain;
            }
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

        // the song's samples as they wait in the mixer, read through the pitch shifter
        sealed class MusicSource : ISampleProvider
        {
            readonly AudioMixer mixer;

            public MusicSource(AudioMixer mixer)
            {
                this.mixer = mixer;
            }

            public WaveFormat WaveFormat
            {
                get { return mixer.WaveFormat; }
            }

            public int Read(float[] buffer, int offset, int count)
            {
                mixer.music.Read(buffer, offset, count);
                return count;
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
