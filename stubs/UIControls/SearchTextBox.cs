// Stand-in for the UIControls library's SearchTextBox: a TextBox that raises the bubbling routed
// event Search when the user presses Enter and when typing pauses.
namespace UIControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    public class SearchTextBox : TextBox
    {
        public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox));

        private readonly DispatcherTimer typingPause;

        public SearchTextBox()
        {
            typingPause = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            typingPause.Tick += (sender, e) => RaiseSearch();
        }

        public event RoutedEventHandler Search
        {
            add { AddHandler(SearchEvent, value); }
            remove { RemoveHandler(SearchEvent, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            typingPause.Stop();
            typingPause.Start();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                RaiseSearch();
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        private void RaiseSearch()
        {
            typingPause.Stop();
            RaiseEvent(new RoutedEventArgs(SearchEvent));
        }
    }
}
