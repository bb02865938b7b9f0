using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Base of the kiosk's user controls (image cells, list items...): a user control whose
	/// children are placed by the coordinates of the current language (see CoordHelper).
	/// </summary>
	public class KioskUserControlBase : UserControl, ICoordinateLocalizerParent, IAutomatedTestingSupport
	{
		private string _coordsLang = "";
		private string _identifierForControl;
		private bool _staticContentControl;

		public KioskUserControlBase()
			: base()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		/// <summary>
		/// The control's name; subclasses keep other properties in step with it.
		/// </summary>
		public new virtual string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		#region ICoordinateLocalizerParent

		/// <summary>
		/// The language the children were last placed for.
		/// </summary>
		public string LocalizedCoordsLanguage
		{
			get { return _coordsLang; }
			set { _coordsLang = value; }
		}

		[Browsable(false)]
		public string CoordinateLocalizationName
		{
			get { return GetType().Name; }
		}

		#endregion

		#region IAutomatedTestingSupport

		public string IdentifierForControl
		{
			get { return _identifierForControl; }
			set { _identifierForControl = value; }
		}

		public bool StaticContentControl
		{
			get { return _staticContentControl; }
			set { _staticContentControl = value; }
		}

		#endregion
	}
}
