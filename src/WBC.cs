namespace A;
using System.Net;

internal sealed class WBC {
    internal static nuint AB(IPAddress[] a) {
        return (nuint) a.Length;
    }
}
