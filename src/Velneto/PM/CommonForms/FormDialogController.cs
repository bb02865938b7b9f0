/*
 * Default controller for the dialog form: it allows the view, supplies no message arguments and
 * shows every button. ThinkAndNavigate turns the index of the pressed button into a navigation
 * value taken from the view's attributes.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.CommonForms
{
	public class FormDialogController : KioskFormController, FormDialog.IController
	{
		/// <summary>
		/// Construct Controller.
		/// </summary>
		/// <param name="navigator"></param>
		public FormDialogController(Navigator navigator) : base(navigator)
		{
		}
		public virtual ViewChange InitializeKioskFormView()
		{
			return ViewChange.AllowViewChange;
		}

		public virtual string[] GetMessageArgs()
		{
			return null;
		}
		public virtual bool ShouldShowButton(int index, string labelKey)
		{
			return true;
		}

		public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
		{
			string[] navValues;

			// "NavigationValues" is a comma list indexed by button: with "yes,no", button 1
			// navigates to "no". Parts aren't trimmed, so "yes, no" gives " no". An index past the
			// list throws, and a missing or empty attribute navigates to "continue".
			string navAttributes = settings.Navigator.GetAttribute("NavigationValues", "");
			if (navAttributes != null && navAttributes.Length > 0)
			{
				navValues = navAttributes.Split(',');
				navAttributes = navValues[buttonpressed];
			}
			else
			{
				navAttributes = "continue";
			}
			Navigate(navAttributes);
		}
		public virtual void EnteringForm()
		{
		}
	}
}
