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
        [13861] = "SOFTWARE",  // registry key of the VST folder (HKLM\SOFTWARE\VST, VSTPluginsPath)
        [13878] = "VST",  // registry key of the VST folder
        [13885] = "VSTPluginsPath",  // registry value: the VST plug-in folder
        [13914] = "\\VstPlugins",  // VST folder under My Documents when the registry has none
        [13937] = "*.dll",  // VST plug-in files
        [13948] = ".fxp",  // preset file of a loaded effect (VST folder + name)
        [12997] = "CcnK",  // FXP chunk magic
        [13178] = "FBCh",  // FXP magic: bank chunk
        [13187] = "FPCh",  // FXP magic: program chunk
        [13196] = "FxCk",  // FXP magic: program parameters
        [13957] = "PluginPath",  // VstPluginContext property: plug-in file
        [13978] = "HostCmdStub",  // VstPluginContext property: host command stub
        [14001] = "Error: ",  // VST plug-in load failure message
        [19672] = "0123456789ABCDEF",  // licence decoder: the hex digits appended to the machine id to make the date alphabet
        [19705] = "WTQL",  // licence key: the 4-letter group coding the hex digit 0
        [19714] = "MGSY",  // licence key: the 4-letter group coding the hex digit 1
        [19723] = "WJSZ",  // licence key: the 4-letter group coding the hex digit 2
        [19732] = "HUMW",  // licence key: the 4-letter group coding the hex digit 3
        [19741] = "VMMP",  // licence key: the 4-letter group coding the hex digit 4
        [19750] = "HKLY",  // licence key: the 4-letter group coding the hex digit 5
        [19759] = "JUKR",  // licence key: the 4-letter group coding the hex digit 6
        [19768] = "NPVJ",  // licence key: the 4-letter group coding the hex digit 7
        [19777] = "QNUQ",  // licence key: the 4-letter group coding the hex digit 8
        [19786] = "SHNG",  // licence key: the 4-letter group coding the hex digit 9
        [19795] = "VHUX",  // licence key: the 4-letter group coding the hex digit 10
        [19804] = "LGPV",  // licence key: the 4-letter group coding the hex digit 11
        [19813] = "KGKN",  // licence key: the 4-letter group coding the hex digit 12
        [19822] = "NSGJ",  // licence key: the 4-letter group coding the hex digit 13
        [19831] = "LZGY",  // licence key: the 4-letter group coding the hex digit 14
        [19840] = "JXZN",  // licence key: the 4-letter group coding the hex digit 15
        [19849] = "0",  // digit 0 (licence decoder)
        [19852] = "1",  // digit 1 (licence decoder)
        [19855] = "2",  // digit 2 (licence decoder)
        [19858] = "3",  // digit 3 (licence decoder)
        [19861] = "4",  // digit 4 (licence decoder)
        [19864] = "5",  // digit 5 (licence decoder)
        [19867] = "6",  // digit 6 (licence decoder)
        [19870] = "7",  // digit 7 (licence decoder)
        [19873] = "8",  // digit 8 (licence decoder)
        [19876] = "9",  // digit 9 (licence decoder)
        [8148] = "A",  // note name / hex digit A (licence decoder)
        [8161] = "B",  // note name / hex digit B (licence decoder)
        [8093] = "C",  // note name / hex digit C (licence decoder)
        [8106] = "D",  // note name / hex digit D (licence decoder)
        [8119] = "E",  // note name / hex digit E (licence decoder)
        [8122] = "F",  // note name / hex digit F (licence decoder)
        [18950] = "-",  // licence expiry date: separator after the year and the month
        [15260] = "yyyy-MM-dd",  // licence expiry date format
        [22153] = "(whitelist none)",  // hardware whitelist: the maker's own processor ids are lost; this matches no processorID (16 hex digits), so the whitelist grants nothing
        [21265] = "Free",  // licence field 12 preset (never read)
        [21274] = "A key from the vendor unlocks the VIP features on this machine.",  // licence field 13 preset (never read)
        [21874] = "MelveDex.sqlite",  // zv: file in the program folder (never read)
        [21905] = "Configuration.xml",  // zs: file in the program folder (never read)
        [21940] = "Lyrics.xml",  // aaj: file in the program folder (never read)
        [21961] = "MelveDexData\\",  // yo = MyVideos + this: the data folder (settings, key map, library, queue); ends with the separator
        [21988] = "Records\\",  // recordings folder under yo
        [22005] = "Claps\\",  // claps folder under yo
        [22018] = "Images\\",  // background images folder under yo
        [22033] = "Videos\\",  // background videos folder under yo
        [22048] = "Plugin\\",  // VST plug-in folder under yo (presets are zw + name + .fxp)
        [22063] = "Records",  // created relative to yo (current directory)
        [22078] = "Claps",  // created relative to yo
        [22089] = "Images",  // created relative to yo
        [22102] = "Videos",  // created relative to yo
        [22115] = "Plugin",  // created relative to yo
        [22128] = "SliderStyle1",  // x:Key of the slider Style in BG.xaml
        [22186] = "Arial",  // font of the clock label aav
        [22197] = "#FF000000",  // song catalogue button gradient stop 0.4
        [22216] = "#FF202020",  // song catalogue button gradient stop 0.5
        [22235] = "#FF404040",  // song catalogue button gradient stop 0.66
        [15149] = "aef",  // Name of the 1280x720 video-size MenuItem (x:Name = field) and its yp.VideoSize value
        [15168] = "aeg",  // Name of the 1920x1080 video-size MenuItem
        [15187] = "aeh",  // Name of the 1440x1080 video-size MenuItem
        [15208] = "aei",  // Name of the full-screen video-size MenuItem
        [15110] = "afm",  // x:Name of the marquee StackPanel in BG.xaml (aet.FindName)
        [14049] = "ReservedQueueItems",  // x:Key of the MenuItem resource holding the reserved-queue texts (BG.xaml)
        [14086] = "CPU: ",  // dct(): processor load text (dct/dcu have no caller)
        [14097] = " %",  // dct(): after the load
        [14102] = "CPU: low",  // dct(): load at most 30 %
        [14119] = "RAM: ",  // dcu(): memory text
        [14130] = " x 16 MB of memory available to use.",  // dcu(): after the count
        [17190] = "No Internet",  // dcw: the address shown for the remote when the public-address service does not answer
        [17213] = "?",  // GetLocalAddress: no IPv4 address of this machine found
        [17216] = ".1",  // GetLocalAddress: addresses ending so (gateway / host-only adapters) are skipped
        [17221] = "wss://localhost",  // QC: the web-remote server's location with yp.wss (the scheme counts; it listens on every address)
        [17252] = "ws://localhost",  // QC: the web-remote server's location
        [17281] = "karaoke.pfx",  // QC/GIB: the wss certificate file beside the settings
        [17304] = "Server={0};Database=Karaoke;Integrated Security=True",  // CryptHelper.LoginConnectionString ({0} = Settings.LoginServer): the member database
        [17502] = "sp_CheckUserAccount",  // QC/YJ (CryptHelper.CheckUserProcedure): stored procedure answering the member's data source, user, songs table, e-mail, password
        [17541] = "@email",  // QC/YJ/IK SQL parameter
        [17554] = "@password",  // QC/YJ/IK SQL parameter
        [17573] = "Data Source=",  // QC: the member's own database, host from the login answer
        [17713] = ";User=",  // QC: user of the member's own database
        [17726] = "ws://",  // QC: the remote's address registered for the member
        [17737] = "wss://",  // QC: the same with yp.wss
        [17750] = "sp_UpdateRemoteIP",  // QC: stored procedure storing the remote's address for the member
        [17785] = "@address",  // QC: SQL parameter of the remote's address
        [10014] = ":",  // QC: between host and port
        [20695] = "CurrentVolume=",  // EB/QB/RB/SB: the volume sent to a web-remote client
        [20724] = "FeedBack",  // FB(CN): the last message of a phone (ux) to a client, as JF's "FeedBack="
        [20741] = "Chan=",  // GB/KB/LB/MB: the audio channel (track) to a client
        [20752] = "Play=",  // HB: the track of the song that plays now, to a client
        [20763] = "Vocal=",  // IB: the track after the channel was switched (TD)
        [20776] = "Track=",  // JB: the track after play/pause
        [20815] = "RecordOn=1",  // OB: recording switched on, to a client
        [20836] = "RecordOn=0",  // PB: recording switched off, to a client
        [20888] = "Login: ",  // EE/HE: reading the member's login failed
        [20903] = "SELECT * FROM songlist WHERE emailaddress =@email and passwords=@password",  // EE: the member's own song list
        [21140] = "Karaoke vendor online song list, downloaded for the VIP member",  // HE: producer of the online songs
        [21437] = "http://localhost/MelveDex/karaoke/first/songs/wma/",  // abe: song server (first); never read in the first commit, this machine
        [21540] = "http://localhost/MelveDex/karaoke/second/songs/wma/",  // abf: song server (second), this machine
        [21643] = "http://localhost/MelveDex/karaoke/vip/wmv/",  // abg: VIP song server, this machine
        [21728] = "http://localhost/MelveDex/vip2/",  // abh: VIP backup server, this machine
        [21791] = "http://localhost/MelveDex/karaoke/lyrics/",  // abi: lyrics server, this machine
    };

    internal static string AB(int id)
    {
        return table[id];
    }
}
