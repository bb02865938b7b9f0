/*
 * Declares the top-level setup form, built on the generic workflow form, whose controller needs
 * only an entry hook.
 */
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
	public class FormTopSetupMain : FormGenericWorkflow2
	{
		private IController MyController
		{
			get {return this.Controller as IController;}
		}

		public FormTopSetupMain()
		{
		}

		public interface IController
		{
			void EnteringForm();
		}
	}
}
