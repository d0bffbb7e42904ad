namespace A;
using System.Collections.Generic;

// The lost string table of the obfuscated build: VO.AB(id) returns the string stored under id.
internal sealed class VO
{
    private static readonly Dictionary<int, string> table = new Dictionary<int, string>
    {
        [726] = "Normal",
        [739] = "Italic",
        [752] = "Oblique",
        [63493] = "Cannot create a sink writer for the output file",
    };

    internal static string AB(int id)
    {
        return table[id];
    }
}
