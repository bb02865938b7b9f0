/*
 * Declares the base order details form, which adds nothing to FormBatchSelectTN20 beyond the
 * controller contracts its views expect. IController extends the batch-select controller with
 * selectability, remake and completed-count queries, a remake action and a quantity dialog, and
 * IControllerOM1 returns per-product info by index.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.Checkout;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Keyboards;









namespace Velneto.PM.Views.OrderManagement
{
    public class FormOmOrderDetailsBase : FormBatchSelectTN20
    {

        public FormOmOrderDetailsBase()
        {
            
        }


        #region required interfaces
        //
        // interface that we expect our Controller class to implement
        //
        
        new public interface IController : FormBatchSelectTN6.IController
        {
            bool AreThumbnailsSelectable();
            bool IsRemakeVisible();
            bool IsProductsCompletedVisible();
            int ProductsCompleted { get; }
            /// <summary>
            /// The XL details view calls this with true when its remake button is pressed.
            /// </summary>
            bool RemakeOrder(bool checkQuantity);
            int ShowAdjustQtyDialog(int idx);
        }

        new public interface IControllerOM1
        {
            OmProductInfo GetProdInfo(int index);

        }

        #endregion      // required interfaces
        
    }
}
