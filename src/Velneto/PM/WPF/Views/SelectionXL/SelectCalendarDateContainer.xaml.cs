using System;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>The controller asks the calendar date page to let the customer choose the calendar's orientation.</summary>
    public delegate void ChooseOrientationPopupEventHandler();

    /// <summary>
    /// The calendar date page (FormSelectCalendarDate): the calendar's start month; while the form is shown, the
    /// controller's ChooseOrientationPopup opens the orientation choice, and a choice closes it through the controller
    /// (CloseOrientationDialog).
    /// </summary>
    public partial class SelectCalendarDateContainer : UserControl
    {
        private FormSelectCalendarDate.IController _controller;

        public SelectCalendarDateContainer()
        {
            InitializeComponent();
        }

        public void EnteringForm()
        {
            _controller = DataContext as FormSelectCalendarDate.IController;
            if (_controller != null)
            {
                _controller.ChooseOrientationPopup += OnChooseOrientationPopup;
            }
        }

        public void LeavingForm()
        {
            if (_controller != null)
            {
                _controller.ChooseOrientationPopup -= OnChooseOrientationPopup;
                _controller = null;
            }
            _orientationPopup.IsOpen = false;
        }

        private void OnChooseOrientationPopup()
        {
            Dispatcher.BeginInvoke(new Action(() => { _orientationPopup.IsOpen = true; }));
        }

        private void OrientationButton_Click(object sender, RoutedEventArgs e)
        {
            _orientationPopup.IsOpen = false;
            if (_controller != null)
            {
                _controller.CloseOrientationDialog();
            }
        }
    }
}
