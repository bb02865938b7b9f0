using System.Windows;
using System.Windows.Controls;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// A page of a category item's additional options (AdditionalOptions): the choices of one level (Choices). A choice
    /// made bubbles up as ChoiceMade; Back goes back to the page before (none: the options close), Close closes them.
    /// </summary>
    public class AdditionalOptionsPageBase : TransitioningUserControl
    {
        public static readonly RoutedEvent ChoiceMadeEvent = EventManager.RegisterRoutedEvent(
            "ChoiceMade", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AdditionalOptionsPageBase));

        private ChoiceLevel _choices;

        public event RoutedEventHandler ChoiceMade
        {
            add { AddHandler(ChoiceMadeEvent, value); }
            remove { RemoveHandler(ChoiceMadeEvent, value); }
        }

        /// <summary>The level whose choices the page offers.</summary>
        public ChoiceLevel Choices
        {
            get { return _choices; }
            set
            {
                _choices = value;
                RaisePropertyChanged("Choices");
            }
        }

        protected void RaiseChoiceMadeEvent()
        {
            RaiseEvent(new RoutedEventArgs(ChoiceMadeEvent, this));
        }

        protected void Back_Click(object sender, RoutedEventArgs e)
        {
            if (TransitionManager == null || TransitionManager.TransitionInProgress)
            {
                return;
            }
            if (TransitionManager.ManagedControlsCount > 1)
            {
                TransitionManager.AttemptToDismissAsync(this, null);
            }
            else
            {
                Close_Click(sender, e);
            }
        }

        protected void Close_Click(object sender, RoutedEventArgs e)
        {
            AdditionalOptions options = WpfGuiUtils.FindParentOfType<AdditionalOptions>(this);
            if (options != null)
            {
                options.RemoveFromScreen();
            }
        }

        /// <summary>Lets go of the level once the page is off the screen.</summary>
        protected void Dispose()
        {
            _choices = null;
        }
    }
}
