// Stands in for WPF's System.Windows.Controls.DataGridColumn, for the tests only: the song library's
// sort method takes one, so the tests' calls to its other overloads must be able to name the type.
namespace System.Windows.Controls
{
    public abstract class DataGridColumn
    {
    }
}
