namespace A;
using System.Management;

internal sealed class XBC
{
    internal static ManagementObject AB(ManagementBaseObject a)
    {
        return (ManagementObject)a;
    }
}
