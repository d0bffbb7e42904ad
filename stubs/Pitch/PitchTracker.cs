// Stand-in for Pitch.PitchTracker of the outside pitch-tracking library (namespace Pitch), not served by any registry.
// It keeps the latest window of samples handed to PitchManager, finds the period by normalized autocorrelation
// and raises PitchDetected with the frequency in Hz (0 when the window holds no clear pitch).
using System;

namespace Pitch
{
    public class PitchTracker
    {
        public delegate void PitchDetectedHandler(PitchTracker sender, PitchRecord pitchRecord);

        public class PitchRecord
        {
            public float Pitch;
        }

        private const float MinimumFrequency = 60f;
        private const float MaximumFrequency = 1500f;
        private const float MinimumLevel = 0.01f;
        private const float MinimumCorrelation = 0.6f;

        private float[] window = new float[0];
        private int filled;

        public event PitchDetectedHandler PitchDetected;

        public float SampleRate { get; set; } = 44100f;

        public unsafe void PitchManager(float* samples, int count)
        {
            int size = 3 * (int)(SampleRate / MinimumFrequency);
            if (window.Length != size)
            {
                window = new float[size];
                filled = 0;
            }
            if (count >= window.Length)
            {
                for (int i = 0; i < window.Length; i++)
                    window[i] = samples[count - window.Length + i];
                filled = window.Length;
            }
            else
            {
                Array.Copy(window, count, window, 0, window.Length - count);
                for (int i = 0; i < count; i++)
                    window[window.Length - count + i] = samples[i];
                filled = Math.Min(window.Length, filled + count);
            }
            PitchDetected?.Invoke(this, new PitchRecord { Pitch = Detect() });
        }

        private float Detect()
        {
            int minimumLag = (int)(SampleRate / MaximumFrequency);
            int maximumLag = (int)(SampleRate / MinimumFrequency);
            int start = window.Length - filled;
            int length = filled - maximumLag - 1;
            if (minimumLag < 1 || length <= 0)
                return 0f;

            double energy = 0;
            for (int i = start; i < window.Length; i++)
                energy += window[i] * window[i];
            if (Math.Sqrt(energy / filled) < MinimumLevel)
                return 0f;

            double first = 0, second = 0;
            for (int i = start; i < start + length; i++)
                first += window[i] * window[i];
            for (int i = start + minimumLag - 1; i < start + minimumLag - 1 + length; i++)
                second += window[i] * window[i];
            float[] correlation = new float[maximumLag + 2];
            for (int lag = minimumLag - 1; lag <= maximumLag + 1; lag++)
            {
                double sum = 0;
                for (int i = start; i < start + length; i++)
                    sum += window[i] * window[i + lag];
                correlation[lag] = first > 0 && second > 0 ? (float)(sum / Math.Sqrt(first * second)) : 0f;
                if (lag <= maximumLag)
                    second += window[start + length + lag] * window[start + length + lag] - window[start + lag] * window[start + lag];
            }

            // The first local maximum that comes near the best one is the period (avoids octave errors).
            float best = 0f;
            for (int lag = minimumLag; lag <= maximumLag; lag++)
                best = Math.Max(best, correlation[lag]);
            if (best < MinimumCorrelation)
                return 0f;
            for (int lag = minimumLag; lag <= maximumLag; lag++)
            {
                if (correlation[lag] >= 0.9f * best && correlation[lag] >= correlation[lag - 1] && correlation[lag] >= correlation[lag + 1])
                {
                    float left = correlation[lag - 1], middle = correlation[lag], right = correlation[lag + 1];
                    float denominator = left - 2 * middle + right;
                    float shift = denominator != 0 ? 0.5f * (left - right) / denominator : 0f;
                    return SampleRate / (lag + shift);
                }
            }
            return 0f;
        }
    }
}
