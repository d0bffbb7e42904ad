namespace A;
using System;
using System.IO;
using System.Windows.Input;

// The key map: the keys that give the player's commands (set them to a remote keyboard's keys). The window
// turns each into the command key its dispatcher knows. Kept as "Command=Key" lines in keymap.txt in the
// settings folder; a line that is missing or unreadable leaves the default.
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
            Key key;
            if (parts.Length != 2 || !Enum.TryParse(parts[1].Trim(), out key))
            {
                continue;
            }
            switch (parts[0].Trim())
            {
                case "VolumeUp": FB = (int)key; break;
                case "VolumeDown": EB = (int)key; break;
                case "Enter": aif = (int)key; break;
                case "ToneUp": aig = (int)key; break;
                case "ToneDown": DB = (int)key; break;
                case "PreviousReserved": GB = (int)key; break;
                case "NextReserved": HB = (int)key; break;
                case "NextSong": IB = (int)key; break;
                case "SwapChannel": JB = (int)key; break;
            }
        }
    }

    internal void CB(string folder)
    {
        File.WriteAllLines(Path.Combine(folder, FileName), new string[]
        {
            "VolumeUp=" + (Key)FB, "VolumeDown=" + (Key)EB, "Enter=" + (Key)aif, "ToneUp=" + (Key)aig,
            "ToneDown=" + (Key)DB, "PreviousReserved=" + (Key)GB, "NextReserved=" + (Key)HB,
            "NextSong=" + (Key)IB, "SwapChannel=" + (Key)JB
        });
    }
}
