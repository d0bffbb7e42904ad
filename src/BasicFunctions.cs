namespace A;
using MelveDex;

// The song helpers the remote commands (src/A/PlayerWindow.RemoteCommands.cs) are written with, on A.SongInfo.
internal static class BasicFunctions
{
    internal static int GetSongNoBySong(SongInfo song)
    {
        return QGB.AB(song);
    }

    internal static string GetShortSongName(SongInfo song)
    {
        return PGB.AB(song);
    }

    // the kind of request a phone gave the song (the last field of its command)
    internal static void SetIs_Plus_Type(SongInfo song, string type)
    {
        song.UB = type;
    }

    internal static MyLabel getnewmylable()
    {
        return new MyLabel();
    }
}
