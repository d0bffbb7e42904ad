namespace A;
using System.Management;

internal sealed class CastToManagementObject
{
    internal static ManagementObject From(ManagementBaseObject a)
    {
        return (ManagementObject)a;
    }
}
