namespace MelveDex.Tests;
using System;
using Xunit;

// A test of code whose methods name WPF types (MessageBox, colours, brushes): WPF loads on Windows only.
public sealed class WindowsFactAttribute : FactAttribute
{
    public WindowsFactAttribute()
    {
        if (!OperatingSystem.IsWindows())
        {
            Skip = "needs WPF, which runs on Windows only";
        }
    }
}
