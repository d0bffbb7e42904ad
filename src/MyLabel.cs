using System.Windows;
using System.Windows.Controls;

namespace MelveDex
{
    // A Label that carries the name of the one who asked for the song and tells when its content changes
    // (the song-number entry and the search label react to each typed character).
    internal sealed class MyLabel : Label
    {
        public string Requester;

        public event DependencyPropertyChangedEventHandler ContentChanged;

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (ContentChanged != null)
            {
                ContentChanged(this, new DependencyPropertyChangedEventArgs(ContentProperty, oldContent, newContent));
            }
        }
    }
}
