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
        [69471] = 0,
        [69475] = 0,
        [69479] = 0,
        [69483] = 0,
        [69487] = -1,
        [69491] = 1,
        [69495] = 1,
        [69499] = -1,
        [69503] = 1,
        [69507] = 0,
        [69511] = -1,
        [69515] = 1,
        [69519] = 1,
        [69523] = -1,
        [69527] = 1,
        [69531] = 0,
        [69535] = 1,  // room for the terminator
        [69539] = 0,
        [69543] = 0,
        [69547] = 297,  // upper end of the Latin-1 part
        [69551] = 191,  // upper end of the ASCII part
        [69555] = 32,  // ' ' is dropped
        [69559] = 170,  // 'ª' folds to a
        [69563] = 192,  // À, first marked Latin-1 letter
        [69567] = 272,  // Đđ
        [69571] = 296,  // Ĩĩ
        [69575] = 417,  // upper end of the Ũũ/Ơơ part
        [69579] = 360,  // Ũũ
        [69583] = 416,  // Ơơ
        [69587] = 431,  // Ưư
        [69591] = 7840,  // Ạ, start of the 90 letters Ạ..ỹ
        [69595] = 593,  // 'ɑ' folds to a
        [69599] = 1,
        [69603] = 97,  // 'a'
        [69607] = 1,
        [69611] = 100,  // 'd'
        [69615] = 1,
        [69619] = 111,  // 'o'
        [69623] = 1,
        [69627] = 101,  // 'e'
        [69631] = 1,
        [69635] = 117,  // 'u'
        [69639] = 1,
        [69643] = 105,  // 'i'
        [69647] = 1,
        [69651] = 121,  // 'y'
        [69655] = 1,
        [69659] = 127,  // keep the ASCII bits
        [69663] = 1,
        [69667] = 1,
        [69671] = 0,  // terminator
        [69675] = 0,
        [69679] = 1,
        [69683] = 1,
        [69687] = 0,
        [69691] = 0,  // split at the terminator
        [69695] = 0,
        [69699] = 2,  // a title needs 2 characters (room for the terminator)
        [69703] = 0,
        [69707] = 0,
        [69711] = 127,
        [69715] = 0,
        [69719] = 1,  // the first letter starts a word
        [69723] = 0,
        [69727] = 32,  // ' '
        [69731] = 297,
        [69735] = 191,
        [69739] = 32,
        [69743] = 170,
        [69747] = 192,
        [69751] = 272,
        [69755] = 296,
        [69759] = 417,
        [69763] = 360,
        [69767] = 416,
        [69771] = 431,
        [69775] = 7840,
        [69779] = 593,
        [69783] = 1,
        [69787] = 97,  // 'a'
        [69791] = 1,
        [69795] = 100,  // 'd'
        [69799] = 1,
        [69803] = 111,  // 'o'
        [69807] = 1,
        [69811] = 101,  // 'e'
        [69815] = 1,
        [69819] = 117,  // 'u'
        [69823] = 1,
        [69827] = 105,  // 'i'
        [69831] = 1,
        [69835] = 121,  // 'y'
        [69839] = 1,
        [69843] = 0,
        [69847] = 32,  // ' '
        [69851] = 1,
        [69855] = 1,
        [69859] = 0,
        [69863] = 1,
        [69867] = 0,
        [69871] = 0,
        [69875] = 0,
        [69879] = 1,
        [69883] = 0,
        [69887] = 38,  // '&' as VO 18985
        [69891] = 0,
        [69895] = 1,
        [69899] = 0,
        [69903] = 1,
        [69907] = 1,
        [69911] = 1,
        [69915] = 0,
        [69919] = 47,  // '/' as VO 4119
        [69923] = 0,
        [69927] = 1,
        [69931] = 0,
        [69935] = 1,
        [69939] = 1,
        [69943] = 0,
        [69947] = 0,
        [69951] = 1,
        [69955] = -1,
        [69959] = 0,
        [69963] = 1,  // CompareOptions.IgnoreCase
        [69967] = 1,
        [69971] = 1,
        [69975] = 1,
        [69979] = 1,  // ignoreCase
        [69983] = 1,
        [69987] = 1,
        [69991] = 1,
        [69995] = -1,
        [69999] = 1,
        [70003] = -1,
        [70007] = 1,
        [70011] = 1,
        [70015] = -1,
        [74103] = 253,  // Vietnamese marked letters: à á â, è é ê í, ò ó ô, ù ú ý, Ăă Đđ Ĩĩ Ũũ Ơơ Ưư, Ạ..ỹ, combining ̀ ́ ̃
        [74107] = 237,
        [74111] = 226,
        [74115] = 225,
        [74119] = 224,
        [74123] = 232,
        [74127] = 234,
        [74131] = 243,
        [74135] = 242,
        [74139] = 243,
        [74143] = 244,
        [74147] = 249,
        [74151] = 253,
        [74155] = 361,
        [74159] = 259,
        [74163] = 258,
        [74167] = 259,
        [74171] = 272,
        [74175] = 296,
        [74179] = 360,
        [74183] = 432,
        [74187] = 416,
        [74191] = 431,
        [74195] = 768,
        [74199] = 7840,  // Ạ
        [74203] = 771,
        [55717] = 1, // one separator character
        [55721] = 0,
        [55725] = 9, // TAB between key and value
        [55729] = 2, // key and value
        [55733] = 0,
        [55777] = 1,
        [55781] = 1,
        [55785] = 1,
        [55789] = 1,
        [55793] = 1,
        [55797] = 1,
        [55801] = 1,
        [55805] = 1,
        [55809] = 1,
        [55813] = -1, // Peek at end of file
        [55821] = 0,
        [55825] = 0,
        [55829] = 0,
        [55833] = 0,
        [55837] = 50, // oscillator volumes: half
        [55841] = 50,
        [55845] = 0,
        [55849] = 0,
        [55853] = 100,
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
