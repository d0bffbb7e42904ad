namespace MelveDex
{
    using System.Windows;
    using System.Windows.Controls;
    using Jacobi.Vst.Interop.Host;

    // The editor window of a loaded VST effect. Without the plug-in's own editor view it shows the plug-in's
    // parameters (VST values 0..1), one slider each; moving a slider sets the parameter.
    public class Editor : Window
    {
        public void Open(VstPluginContext context)
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            for (int i = 0; i < context.PluginInfo.ParameterCount; i++)
            {
                int index = i;
                Slider slider = new Slider { Minimum = 0, Maximum = 1, Width = 300, Value = context.PluginCommandStub.GetParameter(index) };
                slider.ValueChanged += (sender, e) => context.PluginCommandStub.SetParameter(index, (float)e.NewValue);
                panel.Children.Add(new Label { Content = (index + 1).ToString() });
                panel.Children.Add(slider);
            }
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
