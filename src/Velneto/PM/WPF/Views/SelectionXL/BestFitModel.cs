using System.Windows;
using System.Windows.Input;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The message of the photo book's best-fit window (PhotoBookBestFitWindow): no pictures, too few pictures for a
    /// full book (continue or get more pictures), or too many pictures; each case shows its stack of the window.
    /// </summary>
    public class BestFitModel : ViewModelEntity
    {
        private string _titleTextBlock;
        private string _noPicsDialog;
        private string _tooManyDialog;
        private string _continueTooFewImage;
        private string _maxPicsImage;
        private Visibility _noPicsStack = Visibility.Collapsed;
        private Visibility _tooFewStack = Visibility.Collapsed;
        private Visibility _tooManyStack = Visibility.Collapsed;
        private ICommand _continue;
        private ICommand _getMorePictures;

        /// <summary>Text key of the window's title.</summary>
        public string TitleTextBlock
        {
            get { return _titleTextBlock; }
            set { _titleTextBlock = value; NotifyPropertyChanged("TitleTextBlock"); }
        }

        public string NoPicsDialog
        {
            get { return _noPicsDialog; }
            set { _noPicsDialog = value; NotifyPropertyChanged("NoPicsDialog"); }
        }

        public string TooManyDialog
        {
            get { return _tooManyDialog; }
            set { _tooManyDialog = value; NotifyPropertyChanged("TooManyDialog"); }
        }

        /// <summary>The layout picture (XAML key) shown with the too-few message.</summary>
        public string ContinueTooFewImage
        {
            get { return _continueTooFewImage; }
            set { _continueTooFewImage = value; NotifyPropertyChanged("ContinueTooFewImage"); }
        }

        /// <summary>The layout picture (XAML key) shown with the too-many message.</summary>
        public string MaxPicsImage
        {
            get { return _maxPicsImage; }
            set { _maxPicsImage = value; NotifyPropertyChanged("MaxPicsImage"); }
        }

        public Visibility NoPicsStack
        {
            get { return _noPicsStack; }
            set { _noPicsStack = value; NotifyPropertyChanged("NoPicsStack"); }
        }

        public Visibility TooFewStack
        {
            get { return _tooFewStack; }
            set { _tooFewStack = value; NotifyPropertyChanged("TooFewStack"); }
        }

        public Visibility TooManyStack
        {
            get { return _tooManyStack; }
            set { _tooManyStack = value; NotifyPropertyChanged("TooManyStack"); }
        }

        /// <summary>Continue with the pictures chosen so far.</summary>
        public ICommand Continue
        {
            get { return _continue; }
            set { _continue = value; NotifyPropertyChanged("Continue"); }
        }

        /// <summary>Go back and choose more pictures.</summary>
        public ICommand GetMorePictures
        {
            get { return _getMorePictures; }
            set { _getMorePictures = value; NotifyPropertyChanged("GetMorePictures"); }
        }

        /// <summary>Seconds after which the window closes by itself (0: the window's own setting).</summary>
        public int AutoDismissSeconds { get; set; }

        /// <summary>Set when the window closed by itself.</summary>
        public bool AutoDismissed { get; set; }
    }
}
