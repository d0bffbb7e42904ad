// Stands in for WPF's System.Windows.Controls.DataGridColumn, for the tests only: the song library sorts
// by the header of the column the user clicked; the tests hand it a column carrying such a header.
namespace System.Windows.Controls
{
    public abstract class DataGridColumn
    {
        public object Header { get; set; }
    }
}
