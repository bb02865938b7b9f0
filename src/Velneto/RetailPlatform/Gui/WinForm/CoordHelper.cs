using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Places controls by the coordinates MediaSupport holds for the current language
	/// (form id + control id); a control with no coordinates keeps its designed bounds.
	/// </summary>
	public class CoordHelper
	{
		private CoordHelper()
		{
		}

		/// <summary>
		/// Places the control at the coordinates given for formID/controlID, if any.
		/// </summary>
		public static void LocalizeCoords(string formID, string controlID, Control control)
		{
			if (control == null || formID == null || controlID == null) return;
			Rectangle coords = MediaSupport.Instance.GetCoords(formID, controlID);
			if (coords.IsEmpty) return;
			control.Bounds = coords;
		}

		/// <summary>
		/// Places every descendant of the parent by the coordinates of the parent's localization name,
		/// once per language.
		/// </summary>
		public static void LocalizeCoords(ICoordinateLocalizerParent parent)
		{
			string language = Languages.Current;
			if (language.Equals(parent.LocalizedCoordsLanguage)) return;
			Control control = parent as Control;
			if (control != null)
			{
				LocalizeChildren(parent.CoordinateLocalizationName, control);
			}
			parent.LocalizedCoordsLanguage = language;
		}

		private static void LocalizeChildren(string formID, Control control)
		{
			foreach (Control child in control.Controls)
			{
				if (child.Name != null && child.Name.Length > 0)
				{
					LocalizeCoords(formID, child.Name, child);
				}
				ICoordinateLocalizerParent childParent = child as ICoordinateLocalizerParent;
				if (childParent != null)
				{
					LocalizeCoords(childParent);
				}
				else
				{
					LocalizeChildren(formID, child);
				}
			}
		}
	}
}
