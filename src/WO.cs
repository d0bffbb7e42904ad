namespace A;
using System.Collections.Generic;

// The lost number table of the obfuscated build: the ids are offsets into a blob of
// int32, double and float constants; each reader returns the value stored under its id.
internal sealed class WO
{
    private static readonly Dictionary<int, int> ints = new Dictionary<int, int>
    {
    };

    private static readonly Dictionary<int, double> doubles = new Dictionary<int, double>
    {
    };

    private static readonly Dictionary<int, float> floats = new Dictionary<int, float>
    {
    };

    internal static int AB(int id)
    {
        return ints[id];
    }

    internal static double dao(int id)
    {
        return doubles[id];
    }

    internal static float dan(int id)
    {
        return floats[id];
    }
}
