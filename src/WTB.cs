/*
 * Yields the runtime type handle of the WPF Colors class from System.Windows.Media.
 */
namespace A;
using System;
using System.Windows.Media;

internal sealed class WTB {
    internal static RuntimeTypeHandle AB() {
        return typeof(Colors).TypeHandle;
    }
}
