/*
 * Holds the bindable state of a message box: text, icon choice, button labels and commands, and
 * popup settings. Most setters raise a change notification through the inherited
 * NotifyPropertyChanged so bound views refresh. Setting Type switches the alert and info icon
 * visibilities, and setting CancelText sizes and shows or hides the cancel column. The
 * auto-dismiss properties and CancelImageKey are plain stored values with no notification.
 */
using System;
using Velneto.RetailPlatform.Media;
using System.Windows;
using System.Windows.Input;

namespace Velneto.RetailPlatform.Gui.WPF
{
   public class MessageBoxModel:ViewModelEntity
    {
       private Visibility _alertIconVisible = Visibility.Collapsed;
       private MessageWindowType _msgWindowType;
       /// <summary>
       /// Left at the enum default, Visible, so before Type is set the info icon shows and the
       /// alert icon is collapsed, matching the non-alert branch of the Type setter.
       /// </summary>
       private Visibility _infoIconVisible; 
       private ICommand _okCommand;
       private ICommand _cancelCommand;
       private int _seconds;
       private bool _autoDismissed;
       private string _contentText = "";
       private TextCategory _contentWellTextCategory = TextCategory.DisplayText;
       private string _okText = "Common.OK"; 
       private string _cancelText="";
       private Visibility _cancelVisible=Visibility.Collapsed;
       /// <summary>
       /// Zero width, collapsed visibility and empty cancel text agree, so a new model shows no
       /// cancel button until CancelText is given text.
       /// </summary>
       private GridLength _cancelWidth = new GridLength(0);
       private bool _showPopup = true;
       private double _smokeGridOpacity = 0.5;

       public string ContentText
       {
           get { return _contentText; }
           set { _contentText = value;
           NotifyPropertyChanged("ContentText");
           }
       }

       public TextCategory TextCategoryEnum
       {
           get { return _contentWellTextCategory; }
           set { _contentWellTextCategory = value;
           NotifyPropertyChanged("TextCategoryEnum");
           }
       }

       /// <summary>
       /// Fixed category with no backing field, so it never raises a change notification.
       /// </summary>
       public TextCategory SymbolTextCategoryEnum
       {
           get { return TextCategory.AttentionSymbols; }
       }

       public MessageWindowType Type
       {
           get { return _msgWindowType; }
           set
           {
               // Only ALERT shows the alert icon; any other value shows the info icon, so exactly
               // one is visible after each set, and both visibility notifications fire before
               // Type's own.
               _msgWindowType = value; 
               if (value == MessageWindowType.ALERT)
               {
                   AlertVisible = Visibility.Visible;
                   InfoVisible = Visibility.Collapsed;
               }
               else 
               {
                   AlertVisible = Visibility.Collapsed;
                   InfoVisible = Visibility.Visible;
               }
               NotifyPropertyChanged("Type");
           }
       }

       public string OkText
       {
           get { return _okText; }
           set { _okText = value;
           NotifyPropertyChanged("OkText");
           }
       }

       public string CancelText
       {
           get { return _cancelText; }
           set { _cancelText = value;
           // Null or empty text collapses the cancel button and its column to zero width; any
           // other text gives the column a one-star share of the row.
           if (string.IsNullOrEmpty(_cancelText))
           {
               CancelColumnWidth = new GridLength(0);
               CancelVisibility = Visibility.Collapsed;
           }
           else
           {
               CancelColumnWidth = new GridLength(1, GridUnitType.Star);
               CancelVisibility = Visibility.Visible;
           }
               NotifyPropertyChanged("CancelText");
           }
       }

       public string CancelImageKey { get; set; }

       public GridLength CancelColumnWidth
       {
           get { return _cancelWidth; }
           set { _cancelWidth = value; NotifyPropertyChanged("CancelColumnWidth"); }
       }


       public Visibility CancelVisibility
       {
           get { return _cancelVisible; }
           set { _cancelVisible = value; NotifyPropertyChanged("CancelVisibility"); }
       }


       public Visibility InfoVisible
       {
           get { return _infoIconVisible; }
           set { _infoIconVisible = value; NotifyPropertyChanged("InfoVisible"); }
       }

       public Visibility AlertVisible
       {
           get { return _alertIconVisible; }
           set { _alertIconVisible = value; NotifyPropertyChanged("AlertVisible"); }
       }

       /// <summary>
       /// Stored without notification, and nothing here counts down or sets AutoDismissed.
       /// </summary>
       public int AutoDismissSeconds
       {
           get { return _seconds; }
           set { _seconds = value;}
       }

       public bool AutoDismissed
       {
           get { return _autoDismissed; }
           set { _autoDismissed = value;}
       }
       
       public bool ShowPopup
       {
           get { return _showPopup; }
           set { _showPopup = value;
           NotifyPropertyChanged("ShowPopup");
           }
       }

       /// <summary>
       /// Starts at 0.5 and notifies on change so a bound view updates.
       /// </summary>
       public double SmokeGridOpacity
       {
           get { return _smokeGridOpacity; }
           set { _smokeGridOpacity = value;
           NotifyPropertyChanged("SmokeGridOpacity");
           }
       }


       public ICommand OkCommand
       {
           get { return _okCommand; }
           set { _okCommand = value;NotifyPropertyChanged("OkCommand"); }
       }
       
       public ICommand CancelCommand
       {
           get { return _cancelCommand; }
           set { _cancelCommand = value;NotifyPropertyChanged("CancelCommand"); }
       }
    }
}
