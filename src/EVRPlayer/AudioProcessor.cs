using System;
using Pitch;

namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// Level stage of one input of the player (wavein, waveout, mc2changes, mchanges, rev100, rev80, rev115, rev95):
    /// volume, automatic volume and balance on a block of samples; once the song's notes are known (HasPitch) it hands
    /// the result to its pitch tracker so the singer's note can be scored.
    /// </summary>
    public class AudioProcessor
    {
        const float AutoTarget = 0.1f;     // RMS level automatic volume steers to
        const float AutoMinimum = 0.25f;
        const float AutoMaximum = 4f;
        const float AutoStep = 0.2f;       // share of the way to the wanted gain taken per block
        const float Silence = 0.001f;      // below this RMS a block is not boosted

        public bool HasPitch;
        public bool AutoVolume;
        public float DSVolume = 100f;      // percent
        public int Balance;                // -100 full left, 0 centre, 100 full right (stereo blocks)
        public PitchTracker Tracker;

        float volume = 1f;
        float autoGain = 1f;
        float[] mono = new float[0];

        public void setVolume(float volume)
        {
            this.volume = volume;
        }

        /// <summary>
        /// Processes count interleaved samples in place and returns the peak level of the result
        /// </summary>
        public float Process(float[] samples, int count, int channels)
        {
            float gain = volume * DSVolume / 100f;
            if (AutoVolume)
            {
                double sum = 0;
                for (int i = 0; i < count; i++)
                {
                    sum += samples[i] * samples[i];
                }
                float rms = count > 0 ? (float)Math.Sqrt(sum / count) : 0f;
                if (rms > Silence)
                {
                    float wanted = Math.Clamp(AutoTarget / rms, AutoMinimum, AutoMaximum);
                    autoGain += (wanted - autoGain) * AutoStep;
                }
                gain *= autoGain;
            }
            float left = Balance > 0 ? 1f - Balance / 100f : 1f;
            float right = Balance < 0 ? 1f + Balance / 100f : 1f;
            float peak = 0f;
            for (int i = 0; i < count; i++)
            {
                float pan = channels == 2 ? (i % 2 == 0 ? left : right) : 1f;
                samples[i] = Math.Clamp(samples[i] * gain * pan, -1f, 1f);
                peak = Math.Max(peak, Math.Abs(samples[i]));
            }
            if (HasPitch && Tracker != null)
            {
                TrackPitch(Tracker, samples, count, channels, ref mono);
            }
            return peak;
        }

        /// <summary>
        /// Hands the mono mix of count interleaved samples to the pitch tracker
        /// </summary>
        internal static unsafe void TrackPitch(PitchTracker tracker, float[] samples, int count, int channels, ref float[] mono)
        {
            int frames = count / channels;
            if (mono.Length < frames)
            {
                mono = new float[frames];
            }
            for (int f = 0; f < frames; f++)
            {
                float s = 0f;
                for (int c = 0; c < channels; c++)
                {
                    s += samples[f * channels + c];
                }
                mono[f] = s / channels;
            }
            fixed (float* p = mono)
            {
                tracker.PitchManager(p, frames);
            }
        }
    }
}
