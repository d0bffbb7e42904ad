/*
 * Runs a confirmation dialog that uploads the main window's song list, plus the lyrics of songs
 * that have any, to a SQL Server database. The constructor enables the update button when IsVIP is
 * 1 and localizes the labels. btnUpdate_Click starts UpdateSongTable on a thread-pool task. That
 * method calls a login stored procedure and reads from its result a connection string, the
 * destination table name and values to compare. On a match it builds dtSongs and dtLyrics, runs
 * the upload procedure and bulk copies both tables. Progress updates and closing go back to the UI
 * thread through the dispatcher, and a finally block frees the tables, resets songrows, marks
 * every song row for reload and closes the dialog.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MW = A.PlayerWindow;

namespace MelveDex
{
    /// <summary>
    /// Interaction logic for YJ.xaml
    /// </summary>
    internal sealed partial class YJ : Window
    {
        MW mainwindow;

        /// <summary>
        /// Set to "cancel" by the cancel button; the update path leaves it empty.
        /// </summary>
        public string returnresult = string.Empty;

        /// <summary>
        /// Named with songstablename, which is set from the login result, so the login must be read
        /// before this table is built.
        /// </summary>
        private DataTable dtSongs;

        private DataTable dtLyrics;

        private string songstablename;

        private string lyricsTableName = CryptHelper.LyricsTableName;

        /// <summary>
        /// Number of rows added to dtSongs, used for the bulk copy batch sizes and the success
        /// message; reset to 0 in the finally block.
        /// </summary>
        public int songrows = 0;

        /// <summary>
        /// These first hold the first two login result columns, which go into the connection
        /// string, and then the fourth and fifth, which are compared with the stored email and
        /// password.
        /// </summary>
        private string check_name;
        private string check_passwd;

        public YJ()
        {
            InitializeComponent();

            mainwindow = (MW)Application.Current.MainWindow;

            //----check vip to see if enable the update button
            if (mainwindow.Monitor_Modal.IsVIP == 1)
                this.btnUpdate.IsEnabled = true;

            // Picks the label texts by language code, falling back to EN_Strings for any unlisted
            // code.
            switch (mainwindow.Monitor_Modal.Language)
            {
                case "vi-VN":
                    this.lblConfirm.Content = CN_Strings.lblConfirm;
                    this.btnUpdate.Content = CN_Strings.btnUpdate;
                    this.btnCancel.Content = CN_Strings.btnCancel;
                    break;

                case "de-DE":
                    this.lblConfirm.Content = MN_Strings.lblConfirm;
                    this.btnUpdate.Content = MN_Strings.btnUpdate;
                    this.btnCancel.Content = MN_Strings.btnCancel;
                    break;

                case "fr-FR":
                    this.lblConfirm.Content = JP_Strings.lblConfirm;
                    this.btnUpdate.Content = JP_Strings.btnUpdate;
                    this.btnCancel.Content = JP_Strings.btnCancel;
                    break;

                default:
                    this.lblConfirm.Content = EN_Strings.lblConfirm;
                    this.btnUpdate.Content = EN_Strings.btnUpdate;
                    this.btnCancel.Content = EN_Strings.btnCancel;
                    break;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is true even on cancel, so callers tell the outcome apart by
            // returnresult.
            this.DialogResult = true;

            this.returnresult = "cancel";

            this.Close();
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Runs the upload on the thread-pool scheduler so the dialog stays responsive; the
            // task is not awaited, and UpdateSongTable handles its own errors.
            Task upload_task = Task.Factory.StartNew(() => UpdateSongTable(), System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// Bulk copy progress notification
        /// </summary>
        private void bulkCopy_SqlRowsCopied(object sender, SqlRowsCopiedEventArgs e)
        {
            // SqlRowsCopied is raised on the uploading thread, so the progress bar is changed
            // through its dispatcher.
            this.progressUpload.Dispatcher.Invoke(new Action(UpdateProgress));
        }

        /// <summary>
        /// Build songs datatable from main window song list
        /// </summary>
        private void GetSongsDataTable(SongCollection songlist)
        {
            // The columns come from BuildSongsColumns, and the index order below must match
            // theirs.
            dtSongs = new DataTable(songstablename);

            BuildSongsColumns();

            for (int index = 0; index < songlist.Rows.Count; index++)
            {
                var song = songlist.Rows[index];

                DataRow row = dtSongs.NewRow();

                row[0] = song.SongID;
                row[1] = song.SongName;
                row[2] = song.Singer;
                row[3] = song.Language;
                row[4] = song.Category;
                row[5] = song.FilePath;
                row[6] = song.FileName;
                row[7] = song.Pinyin;
                row[8] = song.Initials;
                row[9] = song.WordCount;
                row[10] = song.Owner;
                row[11] = song.Volume;
                row[12] = song.Track;
                row[13] = song.Genre;
                // AddDate and Duration are stored as their ToString text because those columns are
                // typed string.
                row[14] = song.AddDate.ToString();
                row[15] = song.Album;
                row[16] = song.Duration.ToString();
                row[17] = song.Remark;
                row[18] = song.PlayCount;

                dtSongs.Rows.Add(row);

                // Counts one for every song, so after the loop songrows equals the row count of
                // songlist.
                songrows += 1;
            }
        }

        /// <summary>
        /// Songs datatable columns
        /// </summary>
        private void BuildSongsColumns()
        {
            dtSongs.Columns.Add("SongID", typeof(int));
            dtSongs.Columns.Add("SongName", typeof(string));
            dtSongs.Columns.Add("Singer", typeof(string));
            dtSongs.Columns.Add("Language", typeof(string));
            dtSongs.Columns.Add("Category", typeof(string));
            dtSongs.Columns.Add("FilePath", typeof(string));
            dtSongs.Columns.Add("FileName", typeof(string));
            dtSongs.Columns.Add("Pinyin", typeof(string));
            dtSongs.Columns.Add("Initials", typeof(string));
            dtSongs.Columns.Add("WordCount", typeof(string));
            dtSongs.Columns.Add("Owner", typeof(string));
            dtSongs.Columns.Add("Volume", typeof(int));
            dtSongs.Columns.Add("Track", typeof(int));
            dtSongs.Columns.Add("Genre", typeof(string));
            dtSongs.Columns.Add("AddDate", typeof(string));
            dtSongs.Columns.Add("Album", typeof(string));
            dtSongs.Columns.Add("Duration", typeof(string));
            dtSongs.Columns.Add("Remark", typeof(string));
            dtSongs.Columns.Add("PlayCount", typeof(int));
        }

        /// <summary>
        /// Build lyrics datatable from songs which have lyrics
        /// </summary>
        private void GetLyricsDataTable(SongCollection songlist)
        {
            dtLyrics = new DataTable(lyricsTableName);

            BuildLyricsColumns();

            for (int index = 0; index < songlist.Rows.Count; index++)
            {
                var song = songlist.Rows[index];

                // Songs with null or empty lyrics are skipped, so dtLyrics can end up empty, which
                // skips the lyrics copy.
                if (song.Lyrics != null && song.Lyrics.Length > 0)
                {
                    DataRow row = dtLyrics.NewRow();

                    row[0] = song.SongName;
                    row[1] = song.Singer;
                    row[2] = song.FilePath;
                    row[3] = song.FileName;
                    row[4] = song.Lyrics;
                    row[5] = song.LyricsType;
                    row[6] = song.Owner;

                    dtLyrics.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Lyrics datatable columns
        /// </summary>
        private void BuildLyricsColumns()
        {
            dtLyrics.Columns.Add("SongName", typeof(string));
            dtLyrics.Columns.Add("Singer", typeof(string));
            dtLyrics.Columns.Add("FilePath", typeof(string));
            dtLyrics.Columns.Add("FileName", typeof(string));
            dtLyrics.Columns.Add("Lyrics", typeof(string));
            dtLyrics.Columns.Add("LyricsType", typeof(string));
            dtLyrics.Columns.Add("Owner", typeof(string));
        }

        /// <summary>
        /// Update Cloud Song Database
        /// </summary>
        private void UpdateSongTable()
        {
            // Declared outside the lambda so the outer catch can dispose whichever connection was
            // assigned last.
            SqlConnection kc = null;

            Action action = () =>
            {
                SqlBulkCopy bulkCopy = null;

                bool uploaded = false;

                string name = mainwindow.Monitor_Modal.EmailAdress;

                string passwd = mainwindow.Monitor_Modal.Password;

                // Opening sits outside both inner try blocks, so a connection failure goes
                // straight to the outer catch.
                kc = new SqlConnection(CryptHelper.LoginConnectionString);

                kc.Open();

                SqlCommand comm = new SqlCommand(CryptHelper.CheckUserProcedure, kc);

                comm.CommandType = CommandType.StoredProcedure;

                SqlParameter inputcheckemail = comm.Parameters.AddWithValue(CryptHelper.EmailParameter, name);

                SqlParameter inputcheckpasswd = comm.Parameters.AddWithValue(CryptHelper.PasswordParameter, passwd);

                SqlDataReader reader = comm.ExecuteReader();

                string check_database_connection_string = string.Empty;
                try
                {
                    bool flag = reader.Read();

                    // With no result row, GetString throws into the catch below, which shows the
                    // login error, and the check fields keep the values they held before.
                    check_name = reader.GetString(0);

                    check_passwd = reader.GetString(1);

                    songstablename = reader.GetString(2);

                    //----------make check password string--------------------------------
                    check_database_connection_string = $"Data Source={check_name};Persist Security Info=True;User ID={check_passwd}";

                    check_name = reader.GetString(3);

                    check_passwd = reader.GetString(4);

                    // The login objects are released only on this success path; after a failure kc
                    // is closed later in the finally block.
                    reader.Close();
                    comm.Dispose();
                    kc.Dispose();
                }
                catch (Exception error)
                {
                    System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(CryptHelper.LoginErrorText + error.Message);
                }

                try
                {
                    // The upload runs only when the fourth and fifth login columns equal the
                    // stored email and password.
                    if (check_name == mainwindow.Monitor_Modal.EmailAdress && check_passwd == mainwindow.Monitor_Modal.Password)
                    {
                        //----------------------------build datatable-----------------------------
                        GetSongsDataTable(mainwindow.songrows);

                        GetLyricsDataTable(mainwindow.songrows);

                        //---------------------------update database------------------------
                        kc = new SqlConnection(check_database_connection_string);

                        // kc now points at the upload connection, which the bulk copies and the
                        // finally block use.
                        kc.Open();

                        comm = new SqlCommand(CryptHelper.UploadSongsProcedure, kc);

                        comm.CommandType = CommandType.StoredProcedure;

                        SqlParameter inputemail = comm.Parameters.AddWithValue(CryptHelper.EmailParameter, name);

                        SqlParameter inputpasswd = comm.Parameters.AddWithValue(CryptHelper.PasswordParameter, passwd);

                        //----sql timeout 2 minutes------
                        comm.CommandTimeout = 120;
                        //----------send parameters to sql add songs-----------------

                        object result = comm.ExecuteScalar();

                        // The procedure is run before any bulk copy, so it completes before rows
                        // are written.
                        comm.Dispose();
                        //----------get sqlbulkcopy with bursize and notify count-----------------------
                        bulkCopy = new SqlBulkCopy(kc, SqlBulkCopyOptions.KeepIdentity, null);

                        //----batch size = 5% of total rows accrodingly-------
                        bulkCopy.BatchSize = songrows / 20;
                        // For 1000 rows, BatchSize is 50 and NotifyAfter is 100, giving ten
                        // progress events of +10 each; below 20 rows BatchSize is 0, which sends
                        // everything in one batch, and below 10 rows NotifyAfter is 0 and raises
                        // no events.
                        bulkCopy.NotifyAfter = songrows / 10;
                        bulkCopy.SqlRowsCopied += new SqlRowsCopiedEventHandler(bulkCopy_SqlRowsCopied);
                        // The destination is the table name read from the login result.
                        bulkCopy.DestinationTableName = songstablename;
                        bulkCopy.BulkCopyTimeout = 120;

                        // Only songs are copied here; lyrics follow in the finally block, once
                        // uploaded is true.
                        bulkCopy.WriteToServer(dtSongs);

                        uploaded = true;

                    }
                }
                catch (Exception e)
                {
                    System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(CryptHelper.UploadErrorText + e.Message);
                }
                finally
                {
                    // The handler is detached so the closed bulk copy no longer refers to this
                    // dialog.
                    if (bulkCopy != null)
                    {
                        bulkCopy.Close();
                        bulkCopy.SqlRowsCopied -= new SqlRowsCopiedEventHandler(bulkCopy_SqlRowsCopied);
                    }
                    bulkCopy = null;

                    if (uploaded)
                    {
                        MessageBoxResult result = System.Windows.MessageBox.Show(songrows + CryptHelper.SongsUploadedText);
                    }

                    // The lyrics copy reuses the upload connection; an exception here leaves the
                    // finally block and reaches the outer catch.
                    if (uploaded && dtLyrics.Rows.Count > 0)
                    {
                        bulkCopy = new SqlBulkCopy(kc, SqlBulkCopyOptions.KeepIdentity, null);

                        bulkCopy.DestinationTableName = lyricsTableName;
                        bulkCopy.BulkCopyTimeout = 60;

                        bulkCopy.WriteToServer(dtLyrics);

                        bulkCopy.Close();
                        bulkCopy = null;
                    }

                    // Closes whichever connection kc held last: the upload connection after an
                    // upload, the login connection if reading the login failed.
                    kc.Close();
                    kc.Dispose();

                    bulkCopy = null;

                    // The null checks cover a login failure, where the tables were never built.
                    dtSongs?.Clear();

                    dtSongs?.Dispose();

                    dtLyrics?.Clear();
                    dtLyrics?.Dispose();

                    songrows = 0;

                    // Every song row gets the reload text so the main window's list refreshes.
                    for (int index = 0; index < mainwindow.songrows.Rows.Count; index++)
                    {
                        //---clear reload to call mainwindow song list to refresh--------
                        mainwindow.songrows.Rows[index].Cell_Changed(CryptHelper.ReloadCellText);
                    }


                    // The worker thread cannot close the window directly, so the close is run on
                    // the window's dispatcher.
                    this.Dispatcher.Invoke(new Action(CloseWindow));
                }
            };

            try
            {
                action();
            }
            catch (Exception error)
            {
                // Disposes whichever connection was open when the failure escaped the lambda, then
                // reports it and closes the dialog.
                kc?.Dispose();
                System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(CryptHelper.UploadErrorText + error.Message);
                this.Dispatcher.Invoke(new Action(CloseWindow));
            }

        }

        private void CloseWindow()
        {
            this.Close();
        }

        /// <summary>
        /// Adds 10 per SqlRowsCopied event.
        /// </summary>
        private void UpdateProgress()
        {
            this.progressUpload.Value += 10;
            this.progressUpload.UpdateLayout();
        }
    }
}
