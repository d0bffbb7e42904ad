namespace A;
using System.IO;
using System.Windows.Input;

// The key map: the keys that give the player's commands (set them to a remote keyboard's keys). The window
// turns each into the command key its dispatcher knows. Kept as "Command=key number" lines (the numbers of
// System.Windows.Input.Key) in keymap.txt in the settings folder; a line missing or unreadable leaves the default.
internal sealed class KeyMap
{
    private const string FileName = "keymap.txt";

    internal int VolumeUp = (int)Key.Add; // volume up
    internal int VolumeDown = (int)Key.Subtract; // volume down
    internal int Enter = (int)Key.Return; // play or reserve the typed song number
    internal int ToneUp = (int)Key.Multiply; // tone up
    internal int ToneDown = (int)Key.Divide; // tone down
    internal int PreviousReserved = (int)Key.Up; // previous reserved song
    internal int NextReserved = (int)Key.Down; // next reserved song
    internal int NextSong = (int)Key.Next; // next song
    internal int SwapChannel = (int)Key.Decimal; // swap the audio channel

    internal void Load(string folder)
    {
        string path = Path.Combine(folder, FileName);
        if (!File.Exists(path))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(path))
        {
            string[] parts = line.Split('=');
            int key;
            if (parts.Length != 2 || !int.TryParse(parts[1].Trim(), out key))
            {
                continue;
            }
            switch (parts[0].Trim())
            {
                case "VolumeUp": VolumeUp = key; break;
                case "VolumeDown": VolumeDown = key; break;
                case "Enter": Enter = key; break;
                case "ToneUp": ToneUp = key; break;
                case "ToneDown": ToneDown = key; break;
                case "PreviousReserved": PreviousReserved = key; break;
                case "NextReserved": NextReserved = key; break;
                case "NextSong": NextSong = key; break;
                case "SwapChannel": SwapChannel = key; break;
            }
        }
    }

    internal void Save(string folder)
    {
        File.WriteAllLines(Path.Combine(folder, FileName), new string[]
        {
            "VolumeUp=" + VolumeUp, "VolumeDown=" + VolumeDown, "Enter=" + Enter, "ToneUp=" + ToneUp, "ToneDown=" + ToneDown,
            "PreviousReserved=" + PreviousReserved, "NextReserved=" + NextReserved, "NextSong=" + NextSong, "SwapChannel=" + SwapChannel
        });
    }
}
