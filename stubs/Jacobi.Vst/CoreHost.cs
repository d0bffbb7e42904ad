// Stand-in for Jacobi.Vst.Core.Host of VST.NET (not served by any registry): the host-side command stub that a
// host program implements; VstPluginContext.Create hands it the context of the plug-in it serves.
namespace Jacobi.Vst.Core.Host
{
    using Jacobi.Vst.Interop.Host;

    public interface IVstHostCommandStub
    {
        VstPluginContext PluginContext { get; set; }
    }
}
