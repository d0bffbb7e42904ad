namespace A;
using System.Collections.Generic;

// The key of a song from the notes heard in it (names as the pitch tracker gives them, "C#4"): the major key whose
// scale holds the most of those notes, its name as PlayerWindow.Notes writes it (C, C#, ... B); empty when no note is known.
internal sealed class SongKey
{
    private static readonly string[] Names = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

    private static readonly int[] MajorScale = { 0, 2, 4, 5, 7, 9, 11 };

    internal static string Find(List<string> notes)
    {
        int[] count = new int[12];
        int known = 0;
        foreach (string note in notes)
        {
            int index = System.Array.IndexOf(Names, note.TrimEnd('-', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'));
            if (index >= 0)
            {
                count[index]++;
                known++;
            }
        }
        if (known == 0)
        {
            return string.Empty;
        }
        int best = 0;
        int bestHits = -1;
        for (int key = 0; key < 12; key++)
        {
            int hits = 0;
            foreach (int step in MajorScale)
            {
                hits += count[(key + step) % 12];
            }
            if (hits > bestHits)
            {
                best = key;
                bestHits = hits;
            }
        }
        return Names[best];
    }
}
