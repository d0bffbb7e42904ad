namespace A;
using System.Net;

internal sealed class AddressCount {
    internal static int Of(IPAddress[] a) {
        return a.Length;
    }
}
