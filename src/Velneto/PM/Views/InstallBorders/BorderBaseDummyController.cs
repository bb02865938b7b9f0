using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using System.Windows.Forms;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    ///  This controller is responsible to abstract the BorderObject from the use
    ///  by the Views.
    /// </summary>
    public class BorderBaseDummyController : SetupKioskFormController, SelectBordersFormBase.IController
    {
        public BorderBaseDummyController(Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        ///  Process clicking of proper button required when façade is done.
        /// </summary>
        /// <returns>True always</returns>
        public bool DoBeforeAction()
        {
            return true;
        }

        /// <summary>
        ///  Initialize the controller.
        /// </summary>
        public void InitController()
        {
        }

        /// <summary>
        ///  Check to see if the border instance changed.
        /// </summary>
        /// <returns>False always</returns>
        public bool hasDataChanged()
        {
            return false;
        }

        /// <summary>
        ///  Get count of borders (Number of products * the quantities required)
        /// </summary>
        /// <returns>zero</returns>
        public int BorderCount
        {
            get { return 0; }
        }

        /// <summary>
        ///  Get the number of products in the collection.
        /// </summary>
        public int ProductCount
        {
            get { return 0; }
        }

        /// <summary>
        ///  Get the quantity from the first item in collection.
        /// </summary>
        public int QuantityCount
        {
            get { return 1; }
        }

        /// <summary>
        ///  Get the percentage of memory in use by the downloaded content
        /// </summary>
        public int DiskSpacePercentage
        {
            get { return 0; }
        }
       
        /// <summary>
        ///  Check to see if any border content is selected.
        /// </summary>
        /// <returns>True always</returns>
        public bool CheckBordersSelected()
        {
            return true;
        }

        /// <summary>
        ///  Check to see if all the borders for a product are selected (primarily in the product cycle).
        /// </summary>
        /// <returns>True always</returns>
        public bool CheckBordersAll()
        {
            return true;
        }

        /// <summary>
        ///  Return the border name for the selected item
        /// </summary>
        /// <param name="ImageFileName">Border file name</param>
        /// <param name="prodIndex">Product index</param>
        public string GetBorderName(string ImageFileName, int prodIndex)
        {
            return "BorderName";
        }

        /// <summary>
        ///  Get/Set the selected production index.
        /// </summary>
        public int SelectedProduct
        {
            get { return 1; }
            set { }
        }

        /// <summary>
        ///  Get a product at the given position.
        /// </summary>
        /// <param name="index">Production index</param>
        /// <returns>Product</returns>
        public BorderBase GetProduct(int index)
        {
          return null;
        }

        /// <summary>
        ///  Get a product quantity at the given index.
        /// </summary>
        /// <param name="index">Product index</param>
        /// <returns>Quantity</returns>
        public int GetProductQty(int index)
        {
            return 10;
        }

        /// <summary>
        ///  Set tge product quantity for the given position.
        /// </summary>
        /// <param name="index">Product index</param>
        /// <param name="quantity">Quantity</param>
        public void SetProductQty(int index, int quantity)
        {
        }

        public void CheckBorderInstance()
        {
            return;
        }
    }
}
