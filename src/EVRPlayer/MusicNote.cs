using System;
using System.Globalization;

namespace MelveDex.EVRPlayer
{
    /// <summary>
    /// Names the note of a frequency found by the pitch tracker
    /// </summary>
    internal static class MusicNote
    {
        static readonly string[] SharpNames = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };
        static readonly string[] FlatNames = { "C", "Db", "D", "Eb", "E", "F", "Gb", "G", "Ab", "A", "Bb", "B" };

        /// <summary>
        /// "MIDI-number name (cents)", e.g. 440 Hz gives "69 A4 (+0 cents)": the name is the second word and
        /// everything before '(' is the same for every frequency of one note. Null when the frequency is no note.
        /// </summary>
        public static string FromModelFreq(float frequency, bool sharps, bool showOctave)
        {
            if (!(frequency > 0))
            {
                return null;
            }
            double exact = 69 + 12 * Math.Log(frequency / 440.0, 2);
            int note = (int)Math.Round(exact);
            if (note < 0 || note > 127)
            {
                return null;
            }
            int cents = (int)Math.Round((exact - note) * 100);
            string name = (sharps ? SharpNames : FlatNames)[note % 12];
            if (showOctave)
            {
                name += (note / 12 - 1).ToString(CultureInfo.InvariantCulture);
            }
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} ({2:+0;-0;+0} cents)", note, name, cents);
        }

        /// <summary>
        /// The frequency factor that takes a song from its key to another by the nearest way up or down (at most 6
        /// semitones); 1 when a key is not a note name. Minor keys count by their root ("Am" as A).
        /// </summary>
        public static float KeyFactor(string songKey, string singerKey)
        {
            int from = Array.IndexOf(SharpNames, (songKey ?? string.Empty).Trim().TrimEnd('m'));
            int to = Array.IndexOf(SharpNames, (singerKey ?? string.Empty).Trim().TrimEnd('m'));
            if (from < 0 || to < 0)
            {
                return 1f;
            }
            return (float)Math.Pow(2.0, ((to - from + 18) % 12 - 6) / 12.0);
        }

        /// <summary>
        /// A sung note against the song's note (both "69 A4 " from FromModelFreq, cut before '('): 1 point and a hit
        /// when they match, else 0 and a miss (the player's score at the stop is hits * 15 / (hits + misses))
        /// </summary>
        public static int Scoring(string sung, string expected, ref int hits, ref int misses)
        {
            if (sung.Trim() == expected.Trim())
            {
                hits++;
                return 1;
            }
            misses++;
            return 0;
        }
    }
}
