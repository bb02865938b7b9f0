/*
 * Pass-through form: on initialization it hands its view settings to an IDummyController, which
 * chooses and navigates, and then it returns DenyViewChange.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;

namespace Velneto.PM.CommonForms
{
	public class FormDummy : KioskFormBase
	{
		protected ViewSettings m_viewSettings;
		public FormDummy(ViewSettings viewSettings) : base(viewSettings)
		{
			m_viewSettings = viewSettings;
		}
		private IDummyController MyController
		{
			get
			{
				// A direct cast, so a controller without IDummyController throws
				// InvalidCastException rather than yielding null.
				return (IDummyController) Controller;
			}
		}

		public override ViewChange InitializeKioskFormView()
		{
			MyController.ThinkAndNavigate(m_viewSettings);
			return ViewChange.DenyViewChange;
		}
	}
}
