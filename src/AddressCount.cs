namespace A;
using System.Net;

internal sealed class AddressCount {
    internal static int Of(IPAddress[] addresses) {
        return addresses.Length;
    }
}
