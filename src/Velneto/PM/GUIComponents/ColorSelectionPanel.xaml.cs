using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// A color selector panel 
	/// </summary>
	public partial class ColorSelectionPanel : UserControl
	{
        public ColorSelectionPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the viewer associated with this panel if any
        /// </summary>
        public ScrollViewer ScrollViewer { get; private set; }
		
        ///<summary>
        ///Gets or sets the width with which every color button will be shown on the screen
        ///</summary>
        public double ItemWidth
        {
            get { return (double) GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register("ItemWidth", typeof (double), typeof (ColorSelectionPanel), new PropertyMetadata(75.0));

        ///<summary>
        ///Gets or sets the height with which every color button will be shown on the screen
        ///</summary>
        public double ItemHeight
        {
            get { return (double) GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof (double), typeof (ColorSelectionPanel), new PropertyMetadata(75.0));

        ///<summary>
        ///Gets or sets the margin that will be used on every color button
        ///</summary>
        public Thickness ItemMargin
        {
            get { return (Thickness) GetValue(ItemMarginProperty); }
            set { SetValue(ItemMarginProperty, value); }
        }

        public static readonly DependencyProperty ItemMarginProperty =
            DependencyProperty.Register("ItemMargin", typeof(Thickness), typeof(ColorSelectionPanel), new PropertyMetadata(new Thickness(2)));
        
        ///<summary>
        ///Gets or sets the border thickness that will be applied to every color button
        ///</summary>
        public double ItemBorderThickness
        {
            get { return (double)GetValue(ItemBorderThicknessProperty); }
            set { SetValue(ItemBorderThicknessProperty, value); }
        }

        public static readonly DependencyProperty ItemBorderThicknessProperty =
            DependencyProperty.Register("ItemBorderThickness", typeof(double), typeof(ColorSelectionPanel), new PropertyMetadata(1.0));
        
        ///<summary>
        ///Gets or sets the border brush that will be applied to every color button
        ///</summary>
        public Brush ItemBorderBrush
        {
            get { return (Brush)GetValue(ItemBorderBrushProperty); }
            set { SetValue(ItemBorderBrushProperty, value); }
        }
	    
        public static readonly DependencyProperty ItemBorderBrushProperty =
            DependencyProperty.Register("ItemBorderBrush", typeof(Brush), typeof(ColorSelectionPanel), new PropertyMetadata((SolidColorBrush)new BrushConverter().ConvertFrom("#41719c")));
        
        ///<summary>
        ///Gets or sets the width with which the selected icon will be shown on the screen
        ///</summary>
        public double SelectedIconWidth
        {
            get { return (double) GetValue(SelectedIconWidthProperty); }
            set { SetValue(SelectedIconWidthProperty, value); }
        }
	
        public static readonly DependencyProperty SelectedIconWidthProperty =
            DependencyProperty.Register("SelectedIconWidth", typeof (double), typeof (ColorSelectionPanel), new PropertyMetadata(35.0));
        
        ///<summary>
        ///Gets or sets the height with which the selected icon will be shown on the screen
        ///</summary>
        public double SelectedIconHeight
        {
            get { return (double) GetValue(SelectedIconHeightProperty); }
            set { SetValue(SelectedIconHeightProperty, value); }
        }
	    
        public static readonly DependencyProperty SelectedIconHeightProperty =
            DependencyProperty.Register("SelectedIconHeight", typeof (double), typeof (ColorSelectionPanel), new PropertyMetadata(35.0));

        ///<summary>
        ///Gets or sets the orientation in which the color buttons are laid out
        ///</summary>
        public Orientation Orientation
        {
            get { return (Orientation) GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(ColorSelectionPanel), new UIPropertyMetadata(Orientation.Horizontal, OrientationChanged ));

	///<summary>
        /// Callback for changing scrollviewer orientation
        ///</summary>
        public static void OrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           var colorSelector = d as ColorSelectionPanel;
           if (colorSelector != null && colorSelector.ScrollViewer != null)
           {
              if (colorSelector.Orientation == Orientation.Horizontal)
              {
        	    colorSelector.ScrollViewer.PanningMode = PanningMode.VerticalOnly;
                    colorSelector.ScrollViewer.HorizontalScrollBarVisibility =ScrollBarVisibility.Disabled;
                    colorSelector.ScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
              }
              else
              {
                    colorSelector.ScrollViewer.PanningMode = PanningMode.HorizontalOnly;
                    colorSelector.ScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    colorSelector.ScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
              }
            }
        }
      	///<summary>
      	///Gets or sets the collection with the colors that are shown on the screen
        ///</summary>
        public IEnumerable ColorsCollection
        {
            get { return (IEnumerable)GetValue(ColorsCollectionProperty); }
            set { SetValue(ColorsCollectionProperty, value); }
        }

        public static readonly DependencyProperty ColorsCollectionProperty =
            DependencyProperty.Register("ColorsCollection", typeof(IEnumerable), typeof(ColorSelectionPanel), new PropertyMetadata(null));
        
        ///<summary>
        /// Occurs when a color button is tapped
        ///</summary>
        public event RoutedEventHandler ColorTapped
        {
            add	{ AddHandler(ColorTappedEvent, value); }
            remove{ RemoveHandler(ColorTappedEvent, value);	}
        }

        public static readonly RoutedEvent ColorTappedEvent = EventManager.RegisterRoutedEvent("ColorTapped",
            RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (ColorSelectionPanel ));
        
        /// <summary>Raise the event that a color button is tapped</summary>
        /// <param name="button">The color button that is tapped</param>
        protected void RaiseColorTappedEvent(object button)
        {
            var args = new RoutedEventArgs(ColorTappedEvent, button);
            RaiseEvent(args);
        }

        private void ColorButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseColorTappedEvent(sender);
            var colorButton = sender as FrameworkElement;
            if (colorButton.DataContext is ColorSelectionViewModel && ColorsCollection!=null)
            {
               foreach  (ColorSelectionViewModel item in ColorsCollection )
               {
                   item.Selected = item == colorButton.DataContext;
               }
               ScrollHelper.ScrollSelectionIntoView(ColorsItemsControl, colorButton.DataContext);
            }
        }

        private void ColorsScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer = sender as ScrollViewer;
            OrientationChanged(this, new DependencyPropertyChangedEventArgs(OrientationProperty, Orientation, Orientation));
        }
    }
}
