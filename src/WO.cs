namespace A;
using System.Collections.Generic;

// The lost number table of the obfuscated build: WO.AB(id) returns the int stored under id.
internal sealed class WO
{
    private static readonly Dictionary<int, int> table = new Dictionary<int, int>
    {
    };

    internal static int AB(int id)
    {
        return table[id];
    }
}
