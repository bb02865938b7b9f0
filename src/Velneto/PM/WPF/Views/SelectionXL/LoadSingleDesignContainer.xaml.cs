/*
 * WPF user control that exposes its DataContext, cast to the single-design load form's controller
 * interface, as a lazily cached view model.
 */
using System.Windows.Controls;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Interaction logic for LoadSingleDesignContainer.xaml
    /// </summary>
    public partial class LoadSingleDesignContainer : UserControl
    {

        private LoggingHelper _logger;
        private FormLoadSingleDesignXL.IController _viewModel;

        public LoadSingleDesignContainer()
        {
            InitializeComponent();
            _logger = new LoggingHelper("LoadSingleDesignContainer");
        }

        public FormLoadSingleDesignXL.IController ViewModel
        {
            get
            {
                // The cast runs on each read until a non-null DataContext is found. After that it
                // stays cached, so a later DataContext replacement is not seen. A DataContext of
                // another type makes the cast throw.
                if (_viewModel == null)
                {
                    _viewModel = (FormLoadSingleDesignXL.IController)this.DataContext;
                }
                return _viewModel;
            }
        }
    }
}
