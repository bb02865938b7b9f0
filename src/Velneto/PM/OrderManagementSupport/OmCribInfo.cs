using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using BravoNex;

namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// One crib (Net2Retail) request as the crib manager reports it: OmCribCollection fills it from the crib
    /// service, the order-management screens list it beside the kiosk's own orders.
    /// </summary>
    public class OmCribInfo : IOmOrderInfo5
    {
        private string _orderNumber;
        private string _claimNumber = string.Empty;
        private DateTime _creationTime = DateTime.MinValue;
        private Image _previewImage;

        public OmCribInfo()
        {
            FileList = new ArrayList();
            ProductTable = new Hashtable();
        }

        #region Crib request data

        public string RequestID { get; set; }
        public DateTime BeginDate { get; set; }
        public CribState State { get; set; }
        public CribMedia OutputDestination { get; set; }
        public string ImagePath { get; set; }
        /// <summary>The image files of the request.</summary>
        public ArrayList FileList { get; set; }
        public string CosFileName { get; set; }
        /// <summary>Product name to the number of sheets ordered.</summary>
        public Hashtable ProductTable { get; set; }
        public int CribErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string CustomerID { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerDayPhone { get; set; }
        public string VendorOrderNumber { get; set; }
        public int Sheets { get; set; }
        /// <summary>The product name, or the mixed-products text key when the request holds several.</summary>
        public string OutputContent { get; set; }

        /// <summary>
        /// A held request waits for the clerk: it can be selected to release or delete it.
        /// </summary>
        public bool IsOrderSelectable
        {
            get { return State == CribState.ECS_HELD; }
        }

        /// <summary>
        /// Crib requests are made elsewhere and can't be made again at the kiosk once their files are gone.
        /// </summary>
        public bool AnyNonRemakableProductsInOrder()
        {
            foreach (object file in FileList)
            {
                string path = file as string;
                if (string.IsNullOrEmpty(path))
                    continue;
                if (!File.Exists(path) && !File.Exists(Path.Combine(ImagePath ?? string.Empty, path)))
                    return true;
            }
            return false;
        }

        #endregion

        #region IOmOrderInfo

        public bool AnyThermalProducts() { return Sheets > 0 && OutputDestination == CribMedia.ECM_THERMAL; }
        public bool AnyLabProducts() { return Sheets > 0 && OutputDestination == CribMedia.ECM_LAB; }
        // a crib request holds prints only
        public bool AnyCDProducts() { return false; }
        public bool AnyDVDProducts() { return false; }
        public bool AnyFloppyProducts() { return false; }
        public bool AnyHardDiskProducts() { return false; }
        public bool AnyGiftingProducts() { return false; }
        public bool AnyAPEXProducts() { return false; }
        public bool AnyHubProducts() { return false; }
        public bool AnyUSBProducts() { return false; }

        public int OrderID { get; set; }

        /// <summary>The order number; the crib request id until one is set.</summary>
        public string OrderNumber
        {
            get { return _orderNumber ?? RequestID ?? string.Empty; }
            set { _orderNumber = value; }
        }

        public string ClaimNumber
        {
            get { return _claimNumber; }
            set { _claimNumber = value ?? string.Empty; }
        }

        /// <summary>The creation time; the crib's begin date until one is set.</summary>
        public DateTime CreationTime
        {
            get { return _creationTime == DateTime.MinValue ? BeginDate : _creationTime; }
            set { _creationTime = value; }
        }

        public DateTime LmPromisedCompletionTime { get; set; }

        public bool IsOrderInError
        {
            get { return State == CribState.ECS_ERROR; }
        }

        /// <summary>The text key of the request's state.</summary>
        public string OrderStateTag
        {
            get { return "OmCribState." + State.ToString(); }
        }

        /// <summary>The first image file of the request, loaded once.</summary>
        public Image PreviewImage
        {
            get
            {
                if (_previewImage == null)
                {
                    foreach (object file in FileList)
                    {
                        string path = file as string;
                        if (string.IsNullOrEmpty(path))
                            continue;
                        if (!File.Exists(path))
                            path = Path.Combine(ImagePath ?? string.Empty, path);
                        if (!File.Exists(path))
                            continue;
                        try
                        {
                            using (Image img = Image.FromFile(path))
                                _previewImage = new Bitmap(img);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        break;
                    }
                }
                return _previewImage;
            }
        }

        /// <summary>One line a product: the number of sheets and the product name.</summary>
        public string GetOutputTotalProdcutDetails()
        {
            StringBuilder details = new StringBuilder();
            foreach (DictionaryEntry product in ProductTable)
            {
                if (details.Length > 0)
                    details.Append("\n");
                details.AppendFormat("{0} {1}", product.Value, product.Key);
            }
            return details.ToString();
        }

        public int GetOutputTotalProdcutCount()
        {
            return Sheets;
        }

        #endregion
    }
}
