using System;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The media element the WinForms screens host (in an ElementHost) to show a movie: setting FileName loads the
    /// file and plays it, over and over until Stop.
    /// </summary>
    public class RpMediaElement : MediaElement
    {
        private string _fileName;

        public RpMediaElement()
        {
            LoadedBehavior = MediaState.Manual;
            UnloadedBehavior = MediaState.Stop;
            MediaEnded += OnMediaEnded;
        }

        /// <summary>The movie shown; setting it starts playing it (null or empty: nothing is shown).</summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                if (string.IsNullOrEmpty(value))
                {
                    Stop();
                    Source = null;
                    return;
                }
                Source = new Uri(value, UriKind.RelativeOrAbsolute);
                Play();
            }
        }

        private void OnMediaEnded(object sender, RoutedEventArgs e)
        {
            Position = TimeSpan.Zero;
            Play();
        }
    }
}
