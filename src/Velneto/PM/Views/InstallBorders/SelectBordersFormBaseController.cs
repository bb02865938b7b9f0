using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// The controller that the border selection screens (SelectBordersFormBase: select borders to install,
    /// show/hide borders) share: it holds the borders the screen lists (mBorderInstances), the last one the user
    /// clicked (mClickedBorderInstances) and the disk space check's answer; the screens fill the borders and
    /// check the disk space in their overrides.
    /// </summary>
    public class SelectBordersFormBaseController : SetupKioskFormController, SelectBordersFormBase.IController
    {
        protected InstallBorderObject _BorderObject;
        protected BorderCollection mBorderInstances;
        protected BorderCollection mClickedBorderInstances;
        protected bool canInstall;
        protected int diskSpacePercentage;
        private int mSelectedProduct;

        public SelectBordersFormBaseController(Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Fill mBorderInstances (and _BorderObject where the screen works through it); by default the borders
        /// handed on by the screen before (BorderInstanceObject).
        /// </summary>
        protected virtual void InitBorderBusinessObject()
        {
            mBorderInstances = BorderInstanceObject.GetBorderCollections();
        }

        public void InitController()
        {
            mClickedBorderInstances = null;
            mSelectedProduct = 0;
            InitBorderBusinessObject();
        }

        public virtual bool DoBeforeAction()
        {
            return true;
        }

        public virtual bool hasDataChanged()
        {
            return false;
        }

        public virtual bool CheckBordersSelected()
        {
            return canInstall;
        }

        public virtual bool CheckBordersAll()
        {
            return canInstall;
        }

        public virtual void CheckBorderInstance()
        {
        }

        public int BorderCount
        {
            get { return mBorderInstances == null ? 0 : mBorderInstances.Count; }
        }

        public int ProductCount
        {
            get { return BorderCount; }
        }

        /// <summary>
        /// The borders selected: the sum of the borders' quantities.
        /// </summary>
        public int QuantityCount
        {
            get { return mBorderInstances == null ? 0 : mBorderInstances.TotalQuantity(); }
        }

        public int DiskSpacePercentage
        {
            get { return diskSpacePercentage; }
        }

        public int SelectedProduct
        {
            get { return mSelectedProduct; }
            set { mSelectedProduct = value; }
        }

        public BorderBase GetProduct(int index)
        {
            if (mBorderInstances == null || index < 0 || index >= mBorderInstances.Count)
            {
                return null;
            }
            return mBorderInstances[index];
        }

        public int GetProductQty(int index)
        {
            BorderBase border = GetProduct(index);
            return border == null ? 0 : border.Quantity;
        }

        /// <summary>
        /// Set the quantity of the border the user clicked; it becomes the clicked border that CheckBordersSelected checks.
        /// </summary>
        public void SetProductQty(int index, int quantity)
        {
            BorderBase border = GetProduct(index);
            if (border == null)
            {
                return;
            }
            border.Quantity = quantity;
            mClickedBorderInstances = new BorderCollection();
            mClickedBorderInstances.Add(border);
        }
    }
}
