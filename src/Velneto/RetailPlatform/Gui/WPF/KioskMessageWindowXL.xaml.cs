using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;
using System;
using System.Windows;
using Velneto.RetailPlatform.Logging;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Interaction logic for KioskMessageWindowXL.xaml
    /// </summary>
    public partial class KioskMessageWindowXL : Window
    {
        private DispatcherTimer _closeTimer;

        public event TimeOutWindowHandler TimeOutWindow;

        private int _seconds;

        private const double delta = 10.0;

        public KioskMessageWindowXL()
        {
            InitializeComponent();

            popupText.Loaded += (sender, e) => 
            {
                SmartWrapPopupText();
            };
            
        }

        public new bool? ShowDialog()
        {
            AutoDismissed = false;
            if (AutoDismissSeconds > 0)
            {
                // Init logic if message box should close with timeouts
                _closeTimer = new DispatcherTimer(DispatcherPriority.Normal);
                _closeTimer.Interval = TimeSpan.FromMilliseconds(AutoDismissSeconds * 1000);
                _closeTimer.Tick += Timer_Tick;
                _closeTimer.Start();
            }

            if (this.DataContext is MessageBoxModel)
            {
                MessageBoxModel mboxmodel = (this.DataContext as MessageBoxModel);
                if (mboxmodel.CancelImageKey != null)
                {
                    this.cancelBut.PathHeight = 0;
                    this.cancelBut.PathWidth = 0;
                    this.cancelBut.PathMargin = new Thickness(0);
                    this.cancelBut.ImageKey = mboxmodel.CancelImageKey;
                }
            }

            //show it
            return base.ShowDialog();
        }

        public int AutoDismissSeconds
        {
            get 
            {
                int seconds = _seconds;
                // It caller can't pass seconds through the Show<Type>Message helper methods,
                // then they have the option of specifiying them directly in a template.
                if (this.DataContext is MessageBoxModel && (this.DataContext as MessageBoxModel).AutoDismissSeconds > 0)
                {
                    seconds = (this.DataContext as MessageBoxModel).AutoDismissSeconds;
                }
                return seconds;
            }
            set { _seconds = value; }
        }

        public bool AutoDismissed
        {
            set
            {
                if (this.DataContext is MessageBoxModel)
                {
                    (this.DataContext as MessageBoxModel).AutoDismissed = value;
                }
            }
        }

        private string[] _labelKeys = new string[0];
        private string[] _buttonKeys = new string[0];
        private string _messageKey;
        private System.Drawing.Color _textColor = System.Drawing.Color.Black;

        private static string[] SplitKeys(string keys)
        {
            if (string.IsNullOrEmpty(keys))
                return new string[0];
            string[] split = keys.Split(',');
            for (int i = 0; i < split.Length; i++)
                split[i] = split[i].Trim();
            return split;
        }

        /// <summary>The colour of the message text.</summary>
        public System.Drawing.Color TextColor
        {
            get { return _textColor; }
            set
            {
                _textColor = value;
                popupText.Foreground = new SolidColorBrush(Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }

        /// <summary>The text key of the message (its text from the text database).</summary>
        public string MessageDatabaseKey
        {
            get { return _messageKey; }
            set
            {
                _messageKey = value;
                popupText.Text = string.IsNullOrEmpty(value) ? string.Empty : Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(value);
            }
        }

        /// <summary>The message itself.</summary>
        public string MessageText
        {
            get { return popupText.Text; }
            set { popupText.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// The text keys of the buttons, comma separated, in their order: with two the first is the cancel button
        /// (index 0) and the second the OK button (index 1); with one there is an OK button only.
        /// </summary>
        public string LabelDatabaseKeys
        {
            get { return string.Join(",", _labelKeys); }
            set
            {
                _labelKeys = SplitKeys(value);
                okBut.TextKey = _labelKeys.Length > 0 ? _labelKeys[_labelKeys.Length - 1] : null;
                cancelBut.TextKey = _labelKeys.Length > 1 ? _labelKeys[0] : null;
                cancelBut.Visibility = _labelKeys.Length > 1 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>The graphic keys of the buttons, comma separated, in the order of LabelDatabaseKeys.</summary>
        public string ButtonDatabaseKeys
        {
            get { return string.Join(",", _buttonKeys); }
            set
            {
                _buttonKeys = SplitKeys(value);
                okBut.ImageKey = _buttonKeys.Length > 0 ? _buttonKeys[_buttonKeys.Length - 1] : null;
                cancelBut.ImageKey = _buttonKeys.Length > 1 ? _buttonKeys[0] : null;
            }
        }

        /// <summary>Tag of the skin's font category for the message text.</summary>
        public string MessageFontKey { get; set; }

        /// <summary>The graphic key of the message's background.</summary>
        public string BackgroundDatabaseKey { get; set; }

        /// <summary>The index (in LabelDatabaseKeys) of the button that closed the message; -1 before.</summary>
        public int ButtonPressed { get; set; } = -1;

        /// <summary>
        /// Whether the first button (in LabelDatabaseKeys order) is the primary one, the one Enter presses;
        /// set it after LabelDatabaseKeys.
        /// </summary>
        public bool HasPrimaryButton
        {
            get { return okBut.IsDefault || cancelBut.IsDefault; }
            set
            {
                bool cancelFirst = _labelKeys.Length > 1;
                okBut.IsDefault = value && !cancelFirst;
                cancelBut.IsDefault = value && cancelFirst;
            }
        }

        private bool _showSmokeGrid = true;

        /// <summary>Whether the screen behind the message is shaded (the smoke grid); on by default.</summary>
        public bool ShowSmokeGrid
        {
            get { return _showSmokeGrid; }
            set
            {
                _showSmokeGrid = value;
                Background = value ? new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)) : Brushes.Transparent;
            }
        }

        /// <summary>The index ButtonPressed takes when the message closes by itself (AutoDismissSeconds).</summary>
        public int AutoDismissButtonIndex { get; set; }

        private void Close_Window(object sender, RoutedEventArgs e)
        {
            ButtonPressed = sender == cancelBut ? 0 : Math.Max(0, _labelKeys.Length - 1);
            CleanUpWindow();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (_closeTimer != null)
            {
                AutoDismissed = true;
                ButtonPressed = AutoDismissButtonIndex;
                if (TimeOutWindow != null)
                {
                    TimeOutWindow();
                }
                CleanUpWindow();
            }
        }

        private void CleanUpWindow()
        {
            if (_closeTimer != null)
            {
                _closeTimer.Stop();
                _closeTimer.Tick -= Timer_Tick;
                _closeTimer = null;
            }
            messagePopup.IsOpen = false;
            this.Close();
        }

        private void SmartWrapPopupText()
        {
            double maxWidth = popupText.ActualWidth;
            double maxHeight = popupText.ActualHeight;

            if (maxHeight == 0 || maxWidth == 0)
                return;

            //  Keep MAXING out the popup trigger width by decrementing maxWidth
            //  and not only until it fits, but until it really fits.  Since
            //  textWrap moves the text down to a new line even if it adds only
            //  a few pixels to the TextBlock width, check the TextBlock height
            //  also.  Both must fit!

            double h = maxWidth;
            bool finished = false;
            while (!finished)
            {
                h -= delta;

                if (h < (maxWidth / 2))
                {
                    h += delta;
                    double widthDifference = (maxWidth - h) * 0.75;
                    popupText.MaxWidth = maxWidth - widthDifference;
                    finished = true;
                }
                else if (MeasureTextBlockHeight(h, popupText) > maxHeight)
                {
                    h += delta;
                    double widthDifference = (maxWidth - h) * 0.75;
                    popupText.MaxWidth = maxWidth - widthDifference;
                    finished = true;
                }
            }
        }

        /// <summary>
        /// Return the height of a TextBlock with its maxWidth set to the indicated value, 
        /// when TextWrapping is enabled.
        ///
        /// Based on an answer to: 
        /// http://stackoverflow.com/questions/3687648/how-can-i-calculate-the-required-textblock-height-for-a-given-width
        /// </summary>
        /// <param name="maxWidth"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        public double MeasureTextBlockHeight(double maxWidth, TextBlock template)
        {
            TextBlock tb = new TextBlock
            {
                Text = template.Text,
                TextWrapping = template.TextWrapping,
                MaxWidth = maxWidth,
                FontFamily = template.FontFamily,
                FontSize = template.FontSize,
                FontStretch = template.FontStretch,
                FontStyle = template.FontStyle,
                FontWeight = template.FontWeight,
            };

            tb.Measure(new Size(maxWidth, Double.PositiveInfinity));
            tb.Arrange(new Rect(tb.DesiredSize));
            return tb.ActualHeight;
        }

    }
}

namespace Velneto.PM.GUIComponents
{
    public delegate void TimeOutWindowHandler();
   
}
