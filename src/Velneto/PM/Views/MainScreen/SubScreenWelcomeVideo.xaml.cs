/*
 * Plays a welcome video in the current language and starts the web app when the video is clicked,
 * or once, five seconds after construction, on single-Kaas kiosks. The constructor loads the video
 * and then arms a one-shot timer. The timer's tick tears the timer down and starts the web app
 * only while the shared SingleKaasAppHelper flag shows no initial start has happened. On unload,
 * the language handler is detached and any pending timer is disposed, so a screen unloaded within
 * five seconds never makes the timed launch.
 */
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interaction logic for SubScreenWelcomeVideo.xaml
    /// </summary>
    public partial class SubScreenWelcomeVideo : SubScreenWelcomeBase
    {
        #region Variables

        /// <summary>
        /// Set to null once disposed, by either the tick handler or the unload handler; the unload
        /// path checks for null because the tick may already have cleared it.
        /// </summary>
        private System.Windows.Forms.Timer DelayTimer;
        /// <summary>
        /// Media key that FlashVars.GetMultiMedia resolves to a file name each time the video is
        /// reloaded.
        /// </summary>
        private readonly string _movie = "SubScreenWelcomeVideo.LittlePix";
        private readonly LoggingHelper _logger = new LoggingHelper("SubScreenWelcomeVideo");

        #endregion

        #region Constructors

        public SubScreenWelcomeVideo()
        {
            this.InitializeComponent();
            Initialize(HamburgerMenu, null, null);

            // Called directly so that the first video plays in the language that is current at
            // construction.
            this.Controller_OnLanguageChange();

            if (this.DelayTimer == null)
            {
                this.DelayTimer = new System.Windows.Forms.Timer();
            }
            this.DelayTimer.Tick += new System.EventHandler(this.KaasAppInitialStart);
            // The interval is in milliseconds, so the first tick comes about 5 s after
            // construction.
            this.DelayTimer.Interval = 5000;
            this.DelayTimer.Enabled = true;
            this.DelayTimer.Start();
        }

        #endregion

        #region Event Handlers

        private void SubScreenWelcomeVideo_Unloaded(object sender, RoutedEventArgs e)
        {
            _logger.LogInfo("SubScreenWelcomeVideo_Unloaded() Called");

            try
            {
                FormKioskNewMainMenuController controller = DataContext as FormKioskNewMainMenuController;
                if (null != controller)
                {
                    controller.OnLanguageChange -= Controller_OnLanguageChange;
                }

                // Disposing the timer before its first tick cancels the timed launch for this
                // instance only; the shared flag stays unset.
                if (this.DelayTimer != null)
                {
                    this.DelayTimer.Tick -= this.KaasAppInitialStart;
                    this.DelayTimer.Stop();
                    this.DelayTimer.Enabled = false;
                    this.DelayTimer.Dispose();
                    this.DelayTimer = null;

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Change the Video on a language change
        /// </summary>
        public void Controller_OnLanguageChange()
        {
            // The player is stopped before its file name changes, and the calling thread pauses 50
            // ms after the stop and again before Play.
            MediaElement.Stop();
            System.Threading.Thread.Sleep(50);
            var fileName = FlashVars.GetMultiMedia(MediaSupport.Instance, _movie);
            var currentLanguage = MediaSupport.Instance.CurrentLanguage;
            _logger.LogInfo("Controller_OnLanguageChange() current languge: " + currentLanguage + ",  video filename: " + fileName);
            MediaElement.FileName = fileName;
            System.Threading.Thread.Sleep(50);
            MediaElement.Play();
            _logger.LogInfo("Controller_OnLanguageChange() Leaving");
        }
        #endregion
        private void KaasAppInitialStart(Object myObject, EventArgs myEventArgs)
        {
            // The timer is unhooked and disposed before the launch check, so this handler runs at
            // most once.
            DelayTimer.Tick -= this.KaasAppInitialStart;
            DelayTimer.Stop();
            DelayTimer.Enabled = false;
            DelayTimer.Dispose();
            DelayTimer = null;
            
            try
            {
                // The flag lives on the singleton and outlasts this screen. StartWebApp catches
                // its own exceptions, so the flag is set even when the launch fails.
                if (SingleKaasAppHelper.Instance.IsSingleKaasKiosk && (!SingleKaasAppHelper.Instance.KaasAppInitialStarted))
                {
                    StartWebApp();
                    SingleKaasAppHelper.Instance.KaasAppInitialStarted = true;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

        }


        /// <summary>
        /// A click starts the web app on any kiosk, without the single-Kaas and already-started
        /// checks of the timed path.
        /// </summary>
        private void MediaElement_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MediaElement.Stop();
            StartWebApp();
        }

        /// <summary>
        /// Stops playback only; the timer and any pending timed launch are left as they are.
        /// </summary>
        protected override void StopMovie()
        {
            MediaElement.Stop();
        }

        private void StartWebApp()
        {
            try
            {
                _logger.LogInfo("StartWebApp() Called");
                DoSingleKaas(null, false, false);

            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

        }
    }
}
