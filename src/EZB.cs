namespace A;
using System.Collections.Generic;

// a typed null (the list the licence decoder drops its digit groups for)
internal sealed class EZB
{
    internal static List<string> AB;
}
