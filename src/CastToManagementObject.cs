namespace A;
using System.Management;

internal sealed class CastToManagementObject
{
    internal static ManagementObject From(ManagementBaseObject value)
    {
        return (ManagementObject)value;
    }
}
