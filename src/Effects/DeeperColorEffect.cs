/*
 * Applies a compiled pixel shader whose only input is the sampler in register 0, exposed as Input.
 * The constructor builds the shader's relative resource URI from this assembly's short name, which
 * is computed once and cached, so each instance loads the same .ps resource.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace MelveDex.Effects
{
#pragma warning disable

    public class DeeperColorEffect : ShaderEffect
    {
        public DeeperColorEffect()
        {
            PixelShader pixelShader = new PixelShader();
            pixelShader.UriSource = new Uri("/" + AssemblyShortName + ";component/Effects/DeeperColorEffect.ps", UriKind.Relative);
            this.PixelShader = pixelShader;
            UpdateShaderValue(InputProperty);
        }

        #region AssemblyShortName
        static string assemblyShortName;
        static string AssemblyShortName
        {
            get
            {
                if (assemblyShortName == null)
                {
                    System.Reflection.Assembly TheAssembly = typeof(DeeperColorEffect).Assembly;
                    assemblyShortName = TheAssembly.ToString().Split(',')[0];
                }
                return assemblyShortName;
            }
        }
        #endregion
        internal static DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(DeeperColorEffect), 0);

        public System.Windows.Media.Brush Input
        {
            get { return ((System.Windows.Media.Brush)(this.GetValue(InputProperty))); }
            set { this.SetValue(InputProperty, value); }
        }
    }

#pragma warning restore
}
