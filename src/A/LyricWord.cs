using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Threading;

namespace A
{
    internal sealed partial class LyricWord : ContentControl, IDisposable
    {
        object lockObject = new object();
        public bool lyricLock;
        public List<long> lyricDurations, lyricTimes;
        public int nextLine;
        long currentLyricDuration;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="text">Text which will be displayed</param>
        /// <param name="lyricTime">Time of appearance of this text in miliseconds</param>
        /// <param name="foreground">Color of the text</param>
        /// <param name="font">Font Family</param>
        /// <param name="fontWeight">Weight of the font</param>
        /// <param name="style">Font Style</param>
        /// <param name="outlineSize">Size used for the outline thickness</param>
        /// <param name="fontSize">Font Size of the text, and from it the shadow depth</param>
        /// <param name="duration">Duration in miliseconds</param>
        public LyricWord(string text, long lyricTime, System.Windows.Media.Brush foreground,
            FontFamily font, FontWeight fontWeight, FontStyle style, double outlineSize, double fontSize, long duration, Color firstStopColor, Color secondStopColor, Color shadowColor)
        {
            lyricDurations = new List<long>();
            lyricTimes = new List<long>();
            InitializeComponent();
            // Initialize Duration
            // Initialize times and time delays
            lyricTimes.Add(lyricTime);
            currentLyricDuration = duration - 3000;
            if (currentLyricDuration < 1000)
                currentLyricDuration = 1000;
            lyricDurations.Add(currentLyricDuration);
            nextLine = 1;
            // Init text properties
            tb.Foreground = foreground;
            tb.Font = font;
            tb.FontStyle = style;
            tb.FontWeight = fontWeight;
            tb.Thickness = outlineSize;
            tb.Text = text;
            this.FontSize = fontSize;
            tb.FontSize = this.FontSize;
            // Initialize duration of the animation
            lyricsAnimation.Duration = new Duration(TimeSpan.FromMilliseconds((double)currentLyricDuration));
            // Initalize gradient stops of the control
            loopStop.Color = firstStopColor;
            loopStop2.Color = secondStopColor;
            lyricLock = false;
            dropShadow.ShadowDepth = 1 + 1  * fontSize / 20;
            dropShadow.Color = shadowColor;
            lyricsBeginStoryboard.Storyboard.Completed += Storyboard_Completed;
        }

        /// <summary>
        /// returns the ending time of this lyric
        /// </summary>
        public long EndTime
        {
            get
            {
                long endTime = 0;
                if (lyricTimes.Count > 0)
                    endTime = lyricTimes[0] + lyricDurations[0];
                return endTime;
            }
        }

        /// <summary>
        /// Returns width of the control
        /// </summary>
        public int width
        {
            get { return (int)tb.Width; }
        }
        
        /// <summary>
        /// Time of appearance of the lyric
        /// </summary>
        public long Time
        {
            get
            {
                if (nextLine > 0)
                    return lyricTimes[0];
                else
                    return 0;
            }
        }
        
        /// <summary>
        /// Called when we change Font Size. Controls adjusts itself
        /// </summary>
        public void ResetSize()
        {
            tb.FontSize = FontSize;
            dropShadow.ShadowDepth = 1 + 1 * this.FontSize / 20;
            this.UpdateLayout();
        }
        
        /// <summary>
        /// Starts the controls
        /// </summary>
        public void StartLyrics()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                lyricLock = true;
                lyricsBeginStoryboard.Storyboard.Begin();
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(lockObject);
            }
        }
        
        /// <summary>
        /// An Event which goes off when the lyric is completely finished. 
        /// It takes all parameters back to their initial positions
        /// </summary>
        /// <param name="sender">Normal param</param>
        /// <param name="e">Normal param</param>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                lyricLock = false;
                if (nextLine > 0)
                {
                    // Takes this control back to the initial position (a marker shows the beats still to come)
                    if (nextLine > 1)
                        tb.Text = (nextLine - 1).ToString();
                    if (lyricDurations.Count > 0)
                        lyricDurations.RemoveAt(0);
                    if (lyricTimes.Count > 0)
                        lyricTimes.RemoveAt(0);
                    if (lyricDurations.Count > 0)
                        lyricsAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(lyricDurations[0]));
                    // restarts animations
                    lyricsBeginStoryboard.Storyboard.Stop();
                    ResetSize();
                    StartLyrics();
                    nextLine -= 1;
                }
            }
            finally
            {   // Synchronization
                if (lockTaken)
                    Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// Keeps the first two characters and lowercases the rest
        /// </summary>
        /// <param name="lyric">Word or phrase to change</param>
        /// <returns>changed word or phrase</returns>
        string zoomLyric(string lyric)
        {
            string firstString = lyric.Substring(0, 2);
            firstString += lyric.Substring(2, lyric.Length - 2).ToLowerInvariant();
            return firstString;
        }

        /// <summary>
        /// Disposes everything
        /// </summary>
        public void Dispose()
        {
            lyricsBeginStoryboard.Storyboard.Completed -= Storyboard_Completed;
            lyricLock = false;
            MViewModel.FreeResources(tb);
            tb = null;
            loopStop = null;
            loopStop2 = null;
            lyricsAnimation = null;
            lyricsBeginStoryboard = null;
            lyricDurations.Clear();
            lyricDurations = null;
            lyricTimes.Clear();
            lyricTimes = null;
            nextLine = 0;
            lockObject = null;
        }
    }
    internal sealed class BrushColorConverter : IValueConverter
    {
        public BrushColorConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            Color spin = (Color)value;
            myLinearGradientBrush.StartPoint = new Point(.2, -0.35);
            myLinearGradientBrush.EndPoint = new Point(.5, 2.55);
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.Transparent, 0.05));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(spin, .25));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(spin, 0.95));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(Colors.Transparent, .25));
            return myLinearGradientBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
