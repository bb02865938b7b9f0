/*
 * A workflow form that reaches its base Controller through the nested IController interface it
 * expects the controller to implement.
 */
using Microsoft.ApplicationBlocks.UIProcess;


using System.Windows.Forms;

namespace Velneto.PM.Views.OrderManagement
{
	public class FormOmMain2 : Velneto.PM.Views.SelectionViews.FormGenericWorkflow2
	{


		private IController MyController
		{
			get
			{
				// Yields null, not an exception, when the controller lacks IController.
				return this.Controller as IController;
			}
		}



		public FormOmMain2()
		{
		}


		

        //
        // interface that we expect our Controller class to implement
        //
        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowForm(int numVisibleButtons);
        }


	}
}
