/*
 * Supplies fixed media keys to the app help form. EnteringForm fills all four keys, and the
 * getters only return them, so each getter yields null until EnteringForm has run. The navigation
 * overrides pass straight to the base class and add no behavior.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// App Help Controller for all products.
	/// </summary>
	public class FormAppHelpController : KioskFormController, FormAppHelp.IController
	{
		private string _helpMsg;
		private string _helpTxt;
		private string _bckgPanel;
		private string _helpAudio;
		private LoggingHelper _logger;

		/// <summary>
		/// Construct Controller.
		/// </summary>
		/// <param name="navigator"></param>
		public FormAppHelpController(Navigator navigator) : base(navigator)
		{
			// The logger name is a literal, so subclasses log under this same name.
			_logger = new LoggingHelper("FormAppHelpController");
		}

		public virtual void EnteringForm()
		{
			// These keys are constants; a subclass can supply others by overriding EnteringForm or
			// the getters.
			_helpMsg = "Crib.AppHelpMsg";
			_helpTxt = "Crib.AppHelpTxt";
			_bckgPanel = "Setup.Panel";
			_helpAudio = "Crib.AppHelpAudio";
		}

		public virtual string GetHelpMessageKey()
		{
			return _helpMsg;
		}

		public virtual string GetHelpTextKey()
		{
			return _helpTxt;
		}

		public virtual string GetBackgroundPanel()
		{
			return _bckgPanel;
		}

		public virtual string GetHelpAudioKey()
		{
			return _helpAudio;
		}

        /// <summary>
        /// Delegates unchanged to the base; kept as override points for subclasses.
        /// </summary>
        public override void HandleAction()
        {
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }

	}
}
