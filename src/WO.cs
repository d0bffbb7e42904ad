namespace A;
using System.Collections.Generic;

// The lost number table of the obfuscated build: the ids are offsets into a blob of
// int32, double and float constants; each reader returns the value stored under its id.
internal sealed class WO
{
    private static readonly Dictionary<int, int> ints = new Dictionary<int, int>
    {
        [75728] = 44100, // sample rate of the float input, for sample durations
        [75732] = 2, // input channels
        [75736] = 44100, // input samples per second
        [75740] = 32, // input bits per sample (float)
        [75744] = 1,
        [75748] = 8, // input block alignment: 2 channels x 4 bytes
        [75752] = 352800, // input bytes per second: 44100 x 8
        [75756] = 0x29, // AAC profile level: AAC profile L2
        [75760] = 2,
        [75764] = 16,
        [75768] = 24000, // AAC bytes per second (192 kbit/s), a rate the encoder accepts
        [75772] = 44100,
        [75776] = 192000,
        [75780] = 0, // raw AAC payload
        [75784] = 1,
        [75788] = 1,
        [75792] = 0,
        [75796] = 1,
        [75800] = 1,
        [75804] = 2,
        [75808] = 16,
        [75812] = 16000, // MP3 bytes per second (128 kbit/s)
        [75816] = 44100,
        [75820] = 128000,
        [75824] = 1,
        [75828] = 1,
        [75832] = 0,
        [75836] = 1,
        [75840] = 1,
        [75844] = 1, // one sink-writer attribute
        [75848] = 1, // hardware transforms enabled
        [75852] = 4, // bytes per float sample
        [75856] = 0,
        [75860] = 4,
        [75864] = 1,
        [75872] = 4,
        [75880] = 4,
        [75884] = 0,
        [75888] = 4,
        [75892] = 1, // floats copied per sample value
        [75912] = 4,
        [75916] = 1250000, // 10^7 (100 ns units) / 8 bytes per stereo float frame
        [75920] = 0, // first sample time
        [75924] = 0,
        [75928] = 1,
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
