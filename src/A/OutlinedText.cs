using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
namespace A
{
	internal sealed  class OutlinedText:FrameworkElement,IDisposable
	{
		internal static readonly DependencyProperty TextProperty;
		internal static readonly DependencyProperty ForeGroundProperty;
		internal static readonly DependencyProperty BorderProperty;
        internal static readonly DependencyProperty FontSizeProperty;
        internal static readonly DependencyProperty FontStylesProperty;

        internal static readonly DependencyProperty BorderThickNessProperty;
		internal static readonly DependencyProperty FontProperty;
        internal static readonly DependencyProperty FontWeightProperty;

		private FormattedText formatedText;
		private Geometry TextGeometry;
		
		static OutlinedText()
		{
		    TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(OutlinedText), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender));
			ForeGroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(OutlinedText), new FrameworkPropertyMetadata(Brushes.WhiteSmoke, FrameworkPropertyMetadataOptions.AffectsRender));
			BorderProperty = DependencyProperty.Register("Border", typeof(Brush), typeof(OutlinedText), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));
		    FontSizeProperty = DependencyProperty.Register("FontSize", typeof(string), typeof(OutlinedText), new FrameworkPropertyMetadata("50", FrameworkPropertyMetadataOptions.AffectsRender));
            FontStylesProperty = DependencyProperty.Register("FontStyle", typeof(FontStyle), typeof(OutlinedText), new FrameworkPropertyMetadata(FontStyles.Oblique, FrameworkPropertyMetadataOptions.AffectsRender));

            BorderThickNessProperty = DependencyProperty.Register("Thickness", typeof(string), typeof(OutlinedText), new FrameworkPropertyMetadata("7.0", FrameworkPropertyMetadataOptions.AffectsRender));
            FontProperty = DependencyProperty.Register("Font", typeof(FontFamily), typeof(OutlinedText), new FrameworkPropertyMetadata(new FontFamily("Segoe UI"), FrameworkPropertyMetadataOptions.AffectsRender));
            FontWeightProperty = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(OutlinedText), new FrameworkPropertyMetadata(FontWeights.Bold, FrameworkPropertyMetadataOptions.AffectsRender));

        }
		
		public string Text
		{
			get
			{
				return (string)GetValue(TextProperty);
			}
			set
			{
				SetValue(TextProperty, value);
			}
		}

        public FontFamily Font
        {
            get
            {
                return (FontFamily)GetValue(FontProperty);
            }
            set
            {
                SetValue(FontProperty, value);
            }
        }

        public Brush Foreground
		{
			get
			{
				return (Brush)GetValue(ForeGroundProperty);
			}
			set
			{
				SetValue(ForeGroundProperty, value);
			}
		}

        public FontWeight FontWeight
        {
            get
            {
                return (FontWeight)GetValue(FontWeightProperty);
            }
            set
            {
                SetValue(FontWeightProperty, value);
            }
        }

        public Brush Border
		{
			get
			{
				return (Brush)GetValue(BorderProperty);
			}
			set
			{
				SetValue(BorderProperty, value);
			}
		}

        public FontStyle FontStyle
        {
            get
            {
                return (FontStyle)GetValue(FontStylesProperty);
            }
            set
            {
                SetValue(FontStylesProperty, value);
            }
        }

        public double FontSize
        {
            get
            {
                return double.Parse((string)GetValue(FontSizeProperty));
            }
            set
            {
                SetValue(FontSizeProperty, value.ToString());
            }
        }

        public double Thickness
        {
            get
            {
                return double.Parse((string)GetValue(BorderThickNessProperty), System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                SetValue(BorderThickNessProperty, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public int width
        {
            get {return (int)Width; }
        }
        private void UpdateDimensions()
		{
		    formatedText = new FormattedText(Text.ToString().TrimStart('\0'),
		                                 System.Globalization.CultureInfo.CurrentCulture,
		                                 FlowDirection.LeftToRight,
		                                 new Typeface(Font, FontStyle, FontWeight, FontStretches.Normal),
											FontSize,
											Foreground
		                                );
		    Width = formatedText.WidthIncludingTrailingWhitespace;
		    Height = formatedText.Height;
		}
		
		protected override void OnRender(DrawingContext drawingContext)
		{
			UpdateDimensions();
		    TextGeometry = formatedText.BuildGeometry(new Point(0, 0));
		    drawingContext.DrawGeometry(Foreground, new System.Windows.Media.Pen(Border, Thickness * FontSize / 10), TextGeometry);
		}

        // the name the second screen (Monitor's CanvasControl) and the player's labels use
        public FontFamily FontFamily { get { return Font; } set { Font = value; } }

        public void Dispose()
        {
            formatedText = null;
            TextGeometry = null;
        }

	}
}
