namespace A;
using System.Collections.Generic;

// The compiler's caches for two switches on strings: the licence decoder's digit groups (UB) and the
// reserved-queue menu item names (YB); each is filled on first use.
internal sealed class JO
{
    internal static Dictionary<string, int> UB;

    internal static Dictionary<string, int> YB;
}
