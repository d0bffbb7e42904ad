namespace A;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

// The row a mouse event in a DataGrid came from, or null when it came from the header or the scroll bars.
internal sealed class FindDataGridRow
{
    internal static DependencyObject From(DependencyObject element)
    {
        while (element != null && !(element is DataGridRow))
        {
            element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }
        return element;
    }
}
