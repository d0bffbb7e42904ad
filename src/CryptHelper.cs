namespace MelveDex;

// The member database the upload dialog (YJ) logs in to and writes to. The server is the setting
// LoginServer (this machine unless set); the names are those the player's remote registration (StartRemoteServer) uses.
internal static class CryptHelper
{
    internal const string LyricsTableName = "SongLyrics";

    internal const string UploadSongsProcedure = "sp_UploadSongs";

    internal const string UploadErrorText = "Upload: ";

    internal const string SongsUploadedText = " songs uploaded";

    // a cell name of "" tells the lists that show a song that all of its cells changed
    internal const string ReloadCellText = "";

    internal static string LoginConnectionString
    {
        get { return string.Format(A.VO.AB(17304), Properties.Settings.Default.LoginServer); }
    }

    internal static string CheckUserProcedure
    {
        get { return A.VO.AB(17502); }
    }

    internal static string EmailParameter
    {
        get { return A.VO.AB(17541); }
    }

    internal static string PasswordParameter
    {
        get { return A.VO.AB(17554); }
    }

    internal static string LoginErrorText
    {
        get { return A.VO.AB(20888); }
    }
}
