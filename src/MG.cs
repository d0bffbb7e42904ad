namespace A;
using System.IO;
using System.Windows.Input;

// The key map: the keys that give the player's commands (set them to a remote keyboard's keys). The window
// turns each into the command key its dispatcher knows. Kept as "Command=key number" lines (the numbers of
// System.Windows.Input.Key) in keymap.txt in the settings folder; a line missing or unreadable leaves the default.
internal sealed class MG
{
    private const string FileName = "keymap.txt";

    internal int FB = (int)Key.Add; // volume up
    internal int EB = (int)Key.Subtract; // volume down
    internal int aif = (int)Key.Return; // play or reserve the typed song number
    internal int aig = (int)Key.Multiply; // tone up
    internal int DB = (int)Key.Divide; // tone down
    internal int GB = (int)Key.Up; // previous reserved song
    internal int HB = (int)Key.Down; // next reserved song
    internal int IB = (int)Key.Next; // next song
    internal int JB = (int)Key.Decimal; // swap the audio channel

    internal void AB(string folder)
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
                case "VolumeUp": FB = key; break;
                case "VolumeDown": EB = key; break;
                case "Enter": aif = key; break;
                case "ToneUp": aig = key; break;
                case "ToneDown": DB = key; break;
                case "PreviousReserved": GB = key; break;
                case "NextReserved": HB = key; break;
                case "NextSong": IB = key; break;
                case "SwapChannel": JB = key; break;
            }
        }
    }

    internal void CB(string folder)
    {
        File.WriteAllLines(Path.Combine(folder, FileName), new string[]
        {
            "VolumeUp=" + FB, "VolumeDown=" + EB, "Enter=" + aif, "ToneUp=" + aig, "ToneDown=" + DB,
            "PreviousReserved=" + GB, "NextReserved=" + HB, "NextSong=" + IB, "SwapChannel=" + JB
        });
    }
}
