namespace MelveDex
{
    using System;
    using Jacobi.Vst.Core.Host;
    using Jacobi.Vst.Interop.Host;

    // The host side that every VST effect of the player is created with: it knows the plug-in it serves;
    // PluginCalled is for the calls a plug-in makes to its host (the VST stand-in makes none).
    public class HostCommandStub : IVstHostCommandStub
    {
        public event EventHandler<PluginCalledEventArgs> PluginCalled;

        public VstPluginContext PluginContext { get; set; }
    }

    public class PluginCalledEventArgs : EventArgs
    {
    }
}
