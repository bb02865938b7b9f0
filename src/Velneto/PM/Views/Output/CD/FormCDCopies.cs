/*
 * Declares the contract between the CD copies form and its controller: the show decision, button
 * navigation, message arguments, and a quantity the form edits alongside a copy limit and a
 * CDs-per-copy value.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output.CD
{
    public class FormCDCopies : WindowsFormView
    {
        new public interface IController
        {
            ViewChange InitializeKioskFormView();
            void ThinkAndNavigate(ViewSettings settings, int btnIndex);
            string[] GetMessageArgs();
			
			int ProductQuantity
			{
				get;
				set;
			}
			
			int MaximumCopies
			{
				get;
			}

			int CDsPerCopy
			{
				get;
			}

        }

        //Return type casted to actual controller.
        private new IController MyController
        {
            get { return base.Controller as IController; }
        }
    }
}
