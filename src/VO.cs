namespace A;
using System.Collections.Generic;

// The lost string table of the obfuscated build: VO.AB(id) returns the string stored under id.
internal sealed class VO
{
    private static readonly Dictionary<int, string> table = new Dictionary<int, string>
    {
        [1284] = "Language",
        [7203] = "100%",  // audio track values of GetAudioTrack/SetAudioTrack
        [8513] = "ASIO",  // AudioDriver name (the driver whose mixer keeps track 1 running)
        [9899] = "0%",
        [12954] = "({0},{1})",
        [67203] = "Track1",
        [67216] = "Track2",
        [67229] = "Track3",
        [67242] = "Track4",
        [4119] = "/",  // second separator of several singers in one field (NL)
        [8965] = ".mpg",
        [9466] = ".avi",
        [9475] = ".mp4",
        [15573] = "nonlatin",  // the language GM gives songs with Vietnamese marks
        [18985] = "&",  // separator of several singers in one field (NL)
        [20560] = "Requester",
        [24374] = "Favorite",
        [47022] = "Singer",
        [47076] = "Author",
        [56154] = "SongTitle",
        [56248] = "Producer",
        [56265] = "SongPath",
        [56299] = "Classified",
        [56320] = "Swapped",
        [56335] = "Tone",
        [56344] = "BPM",
        [56351] = "Lyric",
        [58323] = "Type",
        [58770] = "nr.",  // sort keys (GM.AB(direction, column)) = column headers lowercased
        [58779] = "song no",
        [58794] = "songnum",
        [58809] = "typ",
        [58816] = "type",
        [58856] = "title",
        [58867] = "tên bài hát",
        [58890] = "titel",
        [58901] = "název",
        [58912] = "singer",
        [58925] = "ca sĩ",
        [58936] = "sänger",
        [58949] = "zpěvačka",
        [58966] = "author",
        [58979] = "tác giả",
        [58994] = "autor",
        [59005] = "skladatel",
        [59115] = "vi-VN",
        [59891] = "SongNum",
        [59906] = "SingerIcon",
        [59927] = "OnlineLyric",
        [59950] = "hopca",  // title marks of a chorus (NL compares them with the folded title, spaces dropped)
        [59961] = "(hc)",
        [59970] = "Hợp ca",
        [59983] = "lienkhuc",  // title marks of a medley
        [60000] = "Liên khúc",
        [60019] = "lk",
        [60024] = " & ",  // joins several singers; no comma, the catalogue is comma-separated
        [60469] = "Cannot move the song file to the delete folder.",
        [60747] = "Could not save the song catalogue after changing the swap flag.",
        [60874] = ",",  // the empty 19th field (requester) of a catalogue row
        [24254] = "Common_Setting.ini",
        [24434] = "gryprior\t", // key and separator, as Load reads them
        [24445] = "wavcapture\t",
        [24470] = "gryoutput\t",
        [24505] = "versionbackup\t",
        [24520] = "oscillator1volume\t",
        [24531] = "oscillator2volume\t",
        [24550] = "oscillator1status\t",
        [24565] = "oscillator2status\t",
        [24580] = "mmfvolume\t",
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
