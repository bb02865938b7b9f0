using System.Windows.Forms;
using System;

namespace Velneto.RetailPlatform.Gui.Web
{
	/// <summary>
	/// General interactive web browser control interface.
	/// </summary>
	public interface IWebControl
	{
		#region events

		/// <summary>
		/// Event raised before navigation.
		/// Allows to cancel navigation and get argument.
		/// </summary>
		event EventHandler<WebControlEventArgs> ControlNavigating;

		/// <summary>
		/// Event raised when control is loaded
		/// and transition effects (like slide) are completed.
		/// Allows to get navigation result.
		/// </summary>
		event EventHandler<WebControlEventArgs> ControlNavigated;

		event EventHandler<WebControlInputEventArgs> InputTextGotFocus;
		event EventHandler<WebControlInputEventArgs> InputTextLostFocus;

	#endregion

	#region properties

		string Locale { get; set; }
		bool IsScrollable { get; }
		bool IsZoomable { get; set; }
		string UserAgent { get; set; }

		#endregion

	#region methods

		void BeginShow(string url);

		void ScrollPageUp(int overlapPixels);
		void ScrollPageDown(int overlapPixels);

		void EndShow();
		void Reload(bool ignoreCache);
		bool Focus();

		#endregion
	}
}
