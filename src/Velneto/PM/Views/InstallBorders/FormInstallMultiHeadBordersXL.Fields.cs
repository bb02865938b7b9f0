/*
 * Holds state shared by the form's partial parts: a typed view of its controller, step counters, a
 * per-step wait, a message dialog, a logger, media support, two slot constants and a label-text
 * delegate.
 */
namespace Velneto.PM.Views.InstallBorders
{
    partial class FormInstallMultiHeadBordersXL
    {
        #region Properties
            /// <summary>
            /// Uses an "as" cast, so this is null when Controller does not implement
            /// FormInstallMultiHeadBorders.IController.
            /// </summary>
            private FormInstallMultiHeadBorders.IController MyController
            {
                get
                {
                    return Controller as FormInstallMultiHeadBorders.IController;
                }
            }
        #endregion
        #region private declarations
            private int currentStep;
            private int max_step;
	        /// <summary>
	        /// Not const or readonly, so it can be reassigned at run time.
	        /// </summary>
	        private int WAIT_AFTER_EACH_STEP_SECONDS = 3;
            private Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL dlg;
	        private Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;
            private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
	        private const int SLOT_APEX = 14;
            private const int SLOT_HOST = 15;
        #endregion
        #region public declarations
            public delegate void SetLabelText_D(System.Windows.Forms.Label label, string text);
        #endregion
    }
}
