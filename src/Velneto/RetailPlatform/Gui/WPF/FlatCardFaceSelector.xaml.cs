using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Interaction logic for FlatCardFaceSelector.xaml
    /// </summary>
    public partial class FlatCardFaceSelector : UserControl
    {
        private bool _computeBorder = true;
        public FlatCardFaceSelector()
        {
            InitializeComponent();
        }

        private void Button_Loaded(object sender, RoutedEventArgs e)
        {
            var btn = (RadioButton)sender;
            var previewer = (FlatCardPreviewer3D)btn.Template.FindName("Previewer", btn);
            if (null != previewer)
            {
                previewer.LookingAt = (CardView)Enum.Parse(typeof(CardView), btn.Name);
            }
        }

        private void Button_Checked(object sender, RoutedEventArgs e)
        {
            var btn = (RadioButton)sender;
            var previewer = (FlatCardPreviewer3D)btn.Template.FindName("Previewer", btn);
            if (null != previewer)
            {
                RaiseLookingAtChanged(previewer.LookingAt);
            }
        }

        /// <summary>
        /// Delegate for the LookingAtChanged event
        /// </summary>
        public delegate void LookingAtChangedHandler(CardView newView);
        /// <summary>
        /// This event is raised when there is a change to what side of the card the 
        /// preview is showing.
        /// </summary>
        public event LookingAtChangedHandler LookingAtChanged;
        private void RaiseLookingAtChanged(CardView newView)
        {
            if (null != LookingAtChanged)
            {
                LookingAtChanged(newView);
            }
        }

        /// <summary>
        /// Sets the card's front and back images and resets the card state
        /// </summary>
        /// <param name="index">The index of the image to display (0 = front of card, 1 = back of card, 2... = inside of card)</param>
        public ImageSource this[int index]
        {
            set
            {
                if (Front.ApplyTemplate()) // True the first time ApplyTempalte is called
                {
                    Back.ApplyTemplate();
                }
                var previewFront = (FlatCardPreviewer3D)Front.Template.FindName("Previewer", Front);
                var previewBack = (FlatCardPreviewer3D)Back.Template.FindName("Previewer", Back);
                if (null != previewFront)
                {
                    previewFront[index] = value;
                    previewFront.LookingAt = previewFront.LookingAt; // force display refresh
                }
                if (null != previewBack)
                {
                    previewBack[index] = value;
                    previewBack.LookingAt = previewBack.LookingAt; // force display refresh
                }
            }
        }

        /// <summary>
        /// Get/Set the current face of the card to preview
        /// </summary>
        public CardView LookingAt
        {
            get
            {
                return (Front.IsChecked.GetValueOrDefault() ? CardView.Front : CardView.Back);
            }
            set
            {
                switch (value)
                {
                    case CardView.Front:
                        Front.IsChecked = true;
                        break;
                    case CardView.Back:
                        Back.IsChecked = true;
                        break;
                    case CardView.Inside:
                        // Inside view not added in code
                        break;
                }
            }
        }

        /// <summary>
        /// Resets the model-view's render position
        /// </summary>
        public void Reset()
        {
            var previewFront = (FlatCardPreviewer3D)Front.Template.FindName("Previewer", Front);
            var previewBack = (FlatCardPreviewer3D)Back.Template.FindName("Previewer", Back);
            if (null != previewFront)
            {
                previewFront.ProductHeight = ProductHeight;
                previewFront.ProductWidth = ProductWidth;
                previewFront.ComputeBorder = ComputeBorder;
                previewFront.SetupCard();
            }
            if (null != previewBack)
            {
                previewBack.ProductHeight = ProductHeight;
                previewBack.ProductWidth = ProductWidth;
                previewBack.ComputeBorder = ComputeBorder;
                previewBack.SetupCard();
            }
        }
        
        private double
            _productWidth,
            _productHeight;
        public double ProductHeight
        {
            get
            {
                return _productHeight;
            }
            set
            {
                _productHeight = value;
            }
        }
        public double ProductWidth
        {
            get
            {
                return _productWidth;
            }
            set
            {
                _productWidth = value;
            }
        }

        public bool ComputeBorder
        {
            get
            {
                return _computeBorder;
            }
            set
            {
                _computeBorder = value;
            }
        }
    }
}
