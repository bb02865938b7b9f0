using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Output 
{
	/// <summary>
	/// Controller for
	/// <see cref="FormEnterUSBTitleText"/>.
	/// </summary>
	public class FormEnterUSBTitleTextController : KioskFormController, FormEnterUSBTitleText.IController
	{
        private LoggingHelper _logger;
		private string[] _USBTitleText = new string[3];

	    /// <summary>
		/// Initializes a new instance of the 
		/// <see cref="FormEnterUSBTitleTextController"/> class.
		/// </summary>
		/// <param name="navigator">
		/// The navigator to use to navigate to other forms in the process.
		/// </param>
		/// <exception cref="ArgumentException">
		/// When navigator is <see langword="null"/>.
		/// </exception>
		public FormEnterUSBTitleTextController(Navigator navigator)	: base(navigator)
		{
            _logger = new LoggingHelper("FormEnterUSBTitleTextController");
		}
		#region IController implementation
		/// <summary>
		/// This method is called when the view enters.
		/// </summary>
		public virtual void EnteringForm()
		{
			if (this.State.Contains("usb-title-text"))
			{
				_USBTitleText = (string[])this.State["usb-title-text"];
			}
		}

		/// <summary>
		/// Gets/sets the USB title strings.
		/// </summary>
		public virtual string[] USBTitleText
		{
			get 
			{
				return _USBTitleText;
			}
			set
			{
				_USBTitleText = value;
			}
		}

		public override void HandleAction()
		{
			this.State["usb-title-text"] = _USBTitleText;
			base.HandleAction();
		}

		#endregion
	}
}
