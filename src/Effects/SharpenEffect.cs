/*
 * Wraps a compiled pixel shader, loaded from a fixed resource path, that has a sampler input in
 * register 0 and two float constants, Amount in c0 and Width in c1, each defaulting to 1. The
 * static constructor creates the shader object once, and every instance shares it. Each
 * constructor then pushes all three current values, so the shader starts with them rather than
 * waiting for a property change.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.ComponentModel;

namespace MelveDex.Effects
{
#pragma warning disable

    public class SharpenEffect : ShaderEffect
    {
        internal static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(SharpenEffect), 0);
        /// <summary>
        /// PixelShaderConstantCallback(0) copies each new Amount value into shader constant
        /// register c0 when it changes; WidthProperty below does the same for register 1.
        /// </summary>
        internal static readonly DependencyProperty AmountProperty =
            DependencyProperty.Register(
                "Amount",
                typeof(double),
                typeof(SharpenEffect),
                new
                    UIPropertyMetadata(((double)(1)),
                    PixelShaderConstantCallback(
                        0)));

        internal static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register(
                "Width",
                typeof(double),
                typeof(SharpenEffect),
                new
                    UIPropertyMetadata(((double)(1)),
                    PixelShaderConstantCallback(
                        1)));
        static PixelShader pixelShader;

        static SharpenEffect()
        {

            pixelShader = new PixelShader();
            pixelShader.UriSource = new Uri("/Karaoke4;component/Effects/SharpenEffect.ps", UriKind.Relative);
        }
        public SharpenEffect()
        {
            PixelShader = pixelShader;

            // Update each DependencyProperty that's registered with a shader register.  This
            // is needed to ensure the shader gets sent the initial values.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(AmountProperty);
            UpdateShaderValue(WidthProperty);
        }

        /// <summary>
        /// Hides Input from designer property grids.
        /// </summary>
        [Browsable(false)]
        public Brush Input
        {
            get { return ((Brush)(this.GetValue(InputProperty))); }
            set { this.SetValue(InputProperty, value); }
        }

        public double Amount
        {
            get { return ((double)(this.GetValue(AmountProperty))); }
            set { this.SetValue(AmountProperty, value); }
        }

        public double Width
        {
            get { return ((double)(this.GetValue(WidthProperty))); }
            set { this.SetValue(WidthProperty, value); }
        }


    }

#pragma warning restore

}
