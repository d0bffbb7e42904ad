namespace MelveDex;
using System.Windows;
using System.Windows.Media;

// Finds the element of type T under a point of a control (the catalogue's reserved list: drag a row to move its song).
internal static class UIHelper
{
    internal static T TryFindFromPoint<T>(UIElement reference, Point point) where T : DependencyObject
    {
        DependencyObject element = reference.InputHitTest(point) as DependencyObject;
        while (element != null && !(element is T))
        {
            element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }
        return (T)element;
    }
}
