namespace A;
using System.Net;

internal sealed class WBC {
    internal static int AB(IPAddress[] a) {
        return a.Length;
    }
}
