using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The page of the content based composition screen (FormContentBasedCompositionXL): the border designs tray,
    /// active while the screen shows.
    /// </summary>
    public partial class ContentBasedCompositionContainer : UserControl
    {
        public ContentBasedCompositionContainer()
        {
            InitializeComponent();
        }

        public void EnteringForm()
        {
            BorderTray.Activate();
        }

        public void LeavingForm()
        {
            BorderTray.Deactivate();
        }
    }
}
