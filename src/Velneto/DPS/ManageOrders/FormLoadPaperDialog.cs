/*
 * A kiosk dialog that shows a localized message with OK and Cancel buttons, and can lay a video
 * over it. The caller sets MessageDatabaseKey, CancelTextDatabaseKey and VideoDatabaseKey, then
 * calls PlayVideo. PlayVideo builds a WPF media element inside an ElementHost on top of the form.
 * When the kiosk removes the view, StopVideo takes that host out of the form and disposes it. Each
 * button sets DialogResult and closes the form. The navigation panel settings, the version label
 * and the timeout handler all switch their features off for this dialog.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Drawing;
using System.Windows.Forms;




using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using System.Windows;


namespace Velneto.DPS.ManageOrders
{
	public partial class FormLoadPaperDialog : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskNavigationPanelSettings, IKioskVersionLabelSettings
	{
		
		#region logging data
		/// <summary>
		/// Records which video is shown in PlayVideo, and logs the errors from PlayVideo and
		/// DisposeElementHost.
		/// </summary>
		readonly LoggingHelper _log = new LoggingHelper("FormLoadPaperDialog");
		#endregion

        #region Constructors
        /// <summary>
        /// Constructor for KioskForm
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormLoadPaperDialog(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();         
        }

		/// <summary>
        /// Constructor for FormLoadPaperDialog
        /// </summary>
		public FormLoadPaperDialog() : base()
		{
			InitializeComponent();
		}
		#endregion
        #region Events
		/// <summary>
		/// KioskViewActivated method 
		/// </summary>
        public void KioskViewActivated()
            {
            }

        /// <summary>
        /// Tears down any video host that PlayVideo created when the kiosk removes this view.
        /// </summary>
        void IKioskViewTransition3.KioskViewRemoved()
            {
                StopVideo();
            }

        /// <summary>
        /// Version Lable Visible
        /// </summary>
        public bool VersionLabelVisible
            {
            // Always false, so this dialog never asks for the version label.
            get { return false; }
            }

        #region Navigation Panel (IKioskNavigationPanelSettings)

        /// <summary>
        /// The Previous and Start Over settings all return null keys or false visibility, so
        /// neither navigation control is requested.
        /// </summary>
        string IKioskNavigationPanelSettings.PreviousBtnKey
            {
            get { return null; }
            }

        string IKioskNavigationPanelSettings.PreviousTextKey
            {
            get { return null; }
            }
        bool IKioskNavigationPanelSettings.PreviousVisible
            {
            get { return false; }
            }

        string IKioskNavigationPanelSettings.StartOverBtnKey
            {
            get { return null; }
            }

        string IKioskNavigationPanelSettings.StartOverTextKey
            {
            get { return null; }
            }

        bool IKioskNavigationPanelSettings.StartOverVisible
            {
            get { return false; }
            }
        #endregion


		#region HandleTimeout virtual method
	
		/// <summary>
		/// The Timeout method does nothing for this dialog.
		/// </summary>
		public override void HandleTimeout()
		{
		}
		#endregion
		#endregion

		#region Properties

        /// <summary>
        /// Property to load localized Message
        /// </summary>
        public string MessageDatabaseKey
            {
            // The message key is stored on the label itself, so reading it returns whatever the
            // label holds, with no separate field.
            get { return lblMessage.DatabaseKey; }
            set { lblMessage.DatabaseKey = value; }
            }

        /// <summary>
        /// Property to load Video file path 
        /// </summary>
        public string VideoDatabaseKey { get; set; }

        /// <summary>
        /// Property to load localized button text
        /// </summary>
        public string CancelTextDatabaseKey
        {
            get { return btnCancel.TextDatabaseKey; }
            set { btnCancel.TextDatabaseKey = value; } 
    }
        #endregion


		/// <summary>
		/// Play Video
		/// </summary>
		public void PlayVideo()
        {
            // With no video key, no host is created, and StopVideo later finds elementHost null
            // and does nothing.
            if (string.IsNullOrEmpty(this.VideoDatabaseKey))
            {
                return;
            }
			try
			{
                 // The element's 435 x 290 size matches the host below, which sits at (295, 246)
                 // on the 1024 x 768 form.
                 mediaElement = new RpMediaElement()
                     {
					Width = 435,
					Height = 290,
					FileName = MediaSupport.Instance.GetMultiMedia(this.VideoDatabaseKey),
				};

                elementHost = new System.Windows.Forms.Integration.ElementHost
                {
                    Size = new System.Drawing.Size(435, 290),
					Location = new System.Drawing.Point(295, 246),
					Child = mediaElement
				};
				// The host is added after the designer controls, and BringToFront puts it above
				// the background and the label.
				Controls.Add(elementHost);
				elementHost.BringToFront();
				_log.LogInfo("Displaying video {0} with message key {1}.", mediaElement.FileName, MessageDatabaseKey);
			}
			catch (Exception formException)
			{
				// The exception is logged and not rethrown, so the dialog still opens with its
				// message and buttons.
				_log.LogErr("Exception occurred while trying to play the animation. {0}", formException.ToString());
			}			
		}
	
		/// <summary>
		/// Stop Video
		/// </summary>
		public void StopVideo()
		{
            // Acts only if PlayVideo got as far as creating a host.
            if (elementHost != null)
            {
				// The host comes off the form's Controls before it is disposed.
				Controls.Remove(elementHost);
				DisposeElementHost();
				mediaElement = null;
			}
		}

		#region Event handlers
		/// <summary>
		/// OK button event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// A caller using ShowDialog receives OK.
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Cancel button event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// A caller using ShowDialog receives Cancel.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Disposes ElementHost and associated controls
		/// </summary>
		private void DisposeElementHost() {
			try {
			if (elementHost != null) {
				FrameworkElement childFrameworkElement = elementHost.Child as FrameworkElement;

				if (childFrameworkElement != null) {
					// Builds a delegate bound to elementHost for the method named
					// "childFrameworkElement_SizeChanged", found by name. Delegates with the same
					// target and method compare equal, so the removal below matches a handler
					// attached that way. If no such method exists, CreateDelegate throws, and the
					// catch below handles it.
					System.Windows.SizeChangedEventHandler sizeChangedHandler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
					childFrameworkElement.SizeChanged -= sizeChangedHandler;
				}

				// Detaches the media element from the host before the host is disposed.
				elementHost.Child = null;
				elementHost.Dispose();
				elementHost.Parent = null;
			}
			} catch (Exception ex) {
				// Only the exception message is logged, not the stack trace.
				_log.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
			}
		}
		#endregion
	}
}
