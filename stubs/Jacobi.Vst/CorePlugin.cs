// Stand-in for Jacobi.Vst.Core.Plugin of VST.NET (not served by any registry): the flags a plug-in reports.
namespace Jacobi.Vst.Core.Plugin
{
    using System;

    [Flags]
    public enum VstPluginFlags
    {
        CanReplacing = 16,
    }
}
