using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Velneto.PM.WPF.ViewModelsXL;
using Velneto.PM.WPF.CommonXL.ViewModels;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.WPF.CommonXL.Interfaces;
using Velneto.PM.WPF.CommonXL.Helpers;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// Interaction logic for GreetingCardGroupPreviewContainer.xaml
    /// </summary>
    public partial class GreetingCardGroupPreviewContainer : Window
    {
        #region Ticket
        Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        DispatcherTimer _closeTimer;
        int _seconds;
        int _currentTick = 0;
        #endregion

        #region Ctor
        /// <summary>
        /// Constructor
        /// </summary>
        public GreetingCardGroupPreviewContainer()
        {
            InitializeComponent();
            _logger = new LoggingHelper("GreetingCardGroupPreviewContainer");
        }
        #endregion

        #region Filed Selection Changed

        /// <summary>
        /// List Selection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _designListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (e.AddedItems.Count > 0)
            {
                // Set the default service and print finish selection
                IndividualCardViewModel selectedModel = e.AddedItems[0] as IndividualCardViewModel;

                //we are going to request selection, which will trigger group selection
                selectedModel.SelectCommand.Execute(selectedModel);
                ResetCloseTimer();

                if (selectedModel.ServiceCollection.Count > 0 &&
                         selectedModel.ServiceCollection[0].PrintFinishCollection.Count > 0)
                {
                    _logger.LogInfo("Card Format: " + selectedModel.CardFormatText
                        + "\nService level selected by default: " + selectedModel.ServiceCollection[0].ServiceName
                        + "\nPrint Finish Selected by default: " + selectedModel.ServiceCollection[0].PrintFinishCollection[0].PrintFinish);
                }



            }


        }
        #endregion

        #region public functions
        /// <summary>
        /// show Oprions
        /// </summary>
        /// <returns></returns>
        public new bool? ShowDialog()
        {
            if (AutoDismissSeconds > 0)
            {
                _closeTimer = new DispatcherTimer(DispatcherPriority.Normal);
                _currentTick = 0;
                _closeTimer.Interval = TimeSpan.FromMilliseconds(1000);
                _closeTimer.Tick += Timer_Tick;
                _closeTimer.Start();
            }

            return base.ShowDialog();
        }

        /// <summary>
        /// Closes the window
        /// </summary>
        public new void Close()
        {
            CleanUpWindow();
        }        

        /// <summary>
        /// Property to set the auto dismiss seconds
        /// </summary>
        public int AutoDismissSeconds { get { return _seconds; } set { _seconds = value; } }

        #endregion 

        #region private methods
        /// <summary>
        /// Timer close on a tick interval
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Timer_Tick(object sender, EventArgs e)
        {
            if (_closeTimer == null)
            {
                return;
            }

            if (_currentTick < this.AutoDismissSeconds)
            {
                _currentTick++;
            }
            else
            {
                CleanUpWindow();
            }
        }


        /// <summary>
        /// Stop the timer and close the window.
        /// </summary>
        private void CleanUpWindow()
        {
            if (_closeTimer != null)
            {
                _closeTimer.Stop();
                _closeTimer.Tick -= new EventHandler(Timer_Tick);
                _closeTimer = null;
            }

            base.Close();
        }
        #endregion 

        #region Selection Changed
        /// <summary>
        /// Touch Selecttion change needs to call Resettimer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
            ResetCloseTimer();
        }

        /// <summary>
        /// Service Level selection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Servicelevellist_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResetCloseTimer();
        }

        /// <summary>
        /// Selection changed of radio buttons on service level select
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServiceLevelRadioButton_Click(object sender, RoutedEventArgs e)
        {
            //service level will automatically select print finish options
            RadioButton radioButton = e.Source as RadioButton;
            ContentPresenter contentPresenter = radioButton.TemplatedParent as ContentPresenter;
            ListBoxItem dataTemplate = contentPresenter.TemplatedParent as ListBoxItem;

            int index = Servicelevellist.ItemContainerGenerator.IndexFromContainer(dataTemplate);
            
            Servicelevellist.SelectedIndex = index;

            ResetCloseTimer();
        }

        /// <summary>
        /// Selection change of the Print Finish
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintFinishRadioButton_Click(object sender, RoutedEventArgs e)
        {
            ResetCloseTimer();
        }

        /// <summary>
        /// Reset the close Timer for Preview
        /// </summary>
        private void ResetCloseTimer()
        {
            if (_closeTimer != null)
            {
                //reset our current tick
                _currentTick = 0;
                _closeTimer.Interval = TimeSpan.FromMilliseconds(1000);
            }
        }
        #endregion
       
        #region Touch/Manipulate Control Events

        void _greetingCardGroupPreview_Deactivated(object sender, EventArgs e)
        {
            //this keeps the preview above all other windows
            if (!_greetingCardGroupPreview.Topmost)
                _greetingCardGroupPreview.Topmost = true;
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ResetCloseTimer();
        }

        private void _greetingCardGroupPreview_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            ResetCloseTimer();
        }

        private void _greetingCardGroupPreview_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetCloseTimer();
        }

        private void ScrollViewer_StylusDown(object sender, StylusDownEventArgs e)
        {
            ResetCloseTimer();
        }
        #endregion Mouse Events
    }
}
