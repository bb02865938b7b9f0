using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.SpecialtyProduct;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    // 
    // PhotoBook Settings 
    // 
    public class PhotoBookHelper
    {
        private static Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger = null;
        private const int CCOV_ADJUST = 4;
        private const string ProdCat_PhotoBook = "ProdCat_PhotoBook_SpecialtyProducts";
        private const string ProdCat_PhotobookDuplex = "ProdCat_PhotobookDuplex_SpecialityProducts";
        private const string ProdCat_PhotobookDuplexThermal = "ProdCat_PhotobookDuplexThermal_SpecialityProducts";
        private const string ProdCat_PhotobookDuplexThermalCCov = "ProdCat_PhotobookDuplexThermalCCov_SpecialityProducts";
        private const string ProdCat_PhotobookDuplexOffsite = "ProdCat_PhotobookDuplexOffsite_SpecialityProducts";
        private const string ProdCat_QuickBook = "ProdCat_QuickBook_SpecialtyProducts";
        private const string ProdCat_QuickBookDuplex = "ProdCat_QuickBookDuplex_SpecialtyProducts";

        private static PhotoBookHelper photoBookHelper = null;

        static bool _UseUserImageAsBackground = true;
        static ColorEffectType _ColorEffect = default(ColorEffectType);

        // photobook configuration file 
        private static string PhotoBookValuesCS = "PhotoBookSettingsValues";
        // photobook configuration file 
        private static string PhotoBookPrivateValuesCS = "PhotoBookPrivateSettings";
        private static string PhotoBookCoverPrivateValuesCS = "PhotoBookCoverPrivateSettings";

        // sizes 
        public static string[] sizes = { "PhotoBook8x10", "PhotoBook6x8", "PhotoBook5x7", "PhotoBook4x6", "PhotoBookA4" };
        public String[] productsizes;

        public PhotoBookHelper()
        {
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("PhotoBookHelper");
            _cutoutDefaultOn.Add("PhotoBook8x10", true);
            _cutoutDefaultOn.Add("PhotoBook6x8", true);
            _cutoutDefaultOn.Add("PhotoBook5x7", false);
            _cutoutDefaultOn.Add("PhotoBook4x6", false);
            _cutoutDefaultOn.Add("PhotoBook8x12", true);
            _cutoutDefaultOn.Add("PhotoBookA4", true);
            productsizes = Cfg.GetSubKeyNames(PhotoBookPrivateValuesCS + "\\CutOut");
        }

        Dictionary<string, bool> _cutoutDefaultOn = new Dictionary<string, bool>();

        public static PhotoBookHelper Instance
        {
            get
            {
                if (photoBookHelper == null)
                {
                    photoBookHelper = new PhotoBookHelper();
                }
                return photoBookHelper;
            }
        }

        /// <summary>
        /// The current orientation: "landscape" or "portrait". 
        /// This setting is stored in the Opera profile. 
        /// </summary>
        public string Orientation
        {
            get { return Cfg.GetString(PhotoBookValuesCS, "Orientation", "landscape"); }
            set { Cfg.SetString(PhotoBookValuesCS, "Orientation", value.ToLower()); }
        }

        /// <summary>
        /// The minimum and maximum values that are allowed for the current binding margin. 
        /// These values are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public double Max_BindingMargin
        {
            get { return Cfg.GetDouble(Path.Combine(PhotoBookPrivateValuesCS, "BindingMargin"), "Max", 1.0); }
        }
        public double Min_BindingMargin
        {
            get { return Cfg.GetDouble(Path.Combine(PhotoBookPrivateValuesCS, "BindingMargin"), "Min", 0); }
        }

        /// <summary>
        /// The value that is set in OperaSettings.cfg for binding margin. 
        /// </summary>
        public double Current_BindingMargin
        {
            get
            {
                return Cfg.GetDouble(PhotoBookValuesCS, "BindingMargin", 0.5);
            }
            set
            {
                Cfg.SetDouble(PhotoBookValuesCS, "BindingMargin", value);
            }
        }

        public double BindingMarginIncr
        {
            get
            {
                return Cfg.GetDouble(Path.Combine(PhotoBookPrivateValuesCS, "BindingMargin"), "Incr", 0.1);
            }
        }

        /// <summary>
        /// The minimum and maximum values for the maximun number of books that can be added to an order. 
        /// This setting is stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_MaxBooksPerOrder
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxBooksPerOrder"), "Max", 20); }
        }

        public int Min_MaxBooksPerOrder
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxBooksPerOrder"), "Min", 1); }
        }

        /// <summary>
        /// The value that is set in OperaSettings.cfg for the maximum number of books that can be 
        /// added to an order
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_MaxBooksPerOrder
        {
            get { return Cfg.GetInt(PhotoBookValuesCS, "MaximumPhotoBooksInOrder", 20); }
            set { Cfg.SetInt(PhotoBookValuesCS, "MaximumPhotoBooksInOrder", value); }
        }


        /// <summary>
        /// The minimum and maximum number of pages that a book can have. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_PagesPerBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "PagesPerSingleBook"), "Max", 50); }
        }
        public int Min_PagesPerBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "PagesPerSingleBook"), "Min", 1); }
        }

        /// <summary>
        /// The value to use when auto-populating pages is used. 
        /// This setting is stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int AutoPop_PagesPerBook
        {
            get
            {
                return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "AutoPop"), "NumberOfPagesSingle", 5);
            }
        }

        /// <summary>
        /// The current number of pages that a book has when auto-populating is not used. 
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_PagesPerBook
        {
            get
            {
                return Cfg.GetInt(PhotoBookValuesCS, "NumberOfPagesSingle", 50);
            }
            set
            {
                Cfg.SetInt(PhotoBookValuesCS, "NumberOfPagesSingle", value);
            }
        }

        /// <summary>
        /// The current number of pages that a single book has when auto-populating is not used. 
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_PagesPerSingleBook
        {
            get
            {
                return Cfg.GetInt(PhotoBookValuesCS, "NumberOfPagesSingle", 50);
            }
            set
            {
                Cfg.SetInt(PhotoBookValuesCS, "NumberOfPagesSingle", value);
            }
        }

        /// <summary>
        /// The current number of pages that a single book has when auto-populating is not used. 
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_PagesPerSingleQuickBook
        {
            get
            {
                return Cfg.GetInt(PhotoBookValuesCS, "NumberOfPagesSingleQuickBook", 10);
            }
            set
            {
                Cfg.SetInt(PhotoBookValuesCS, "NumberOfPagesSingleQuickBook", value);
            }
        }

        public int GetNumberPages(IBOFactory factory, string product)
        {
            IRowCollection bundles = (IRowCollection)factory.GetBO("ProductBundleCollection", true);
            IRow[] rows = bundles.GetRows(true, "BundleName = '" + EscapeFilterValue(product) + "'");

            if (rows.Length == 0)
            {
                return 50;
            }
            else
            {
                return (int)rows[0]["Quantity"];
            }
        }

        /// <summary>
        /// The current number of pages that a duplex book has when auto-populating is not used. 
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_PagesPerDuplexBook
        {
            get
            {
                return Cfg.GetInt(PhotoBookValuesCS, "NumberOfPagesDuplex", 50);
            }
            set
            {
                Cfg.SetInt(PhotoBookValuesCS, "NumberOfPagesDuplex", value);
            }
        }

        /// <summary>
        /// The current number of pages that a duplex book has when auto-populating is not used. 
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_PagesPerDuplexQuickBook
        {
            get
            {
                return Cfg.GetInt(PhotoBookValuesCS, "NumberOfPagesDuplexQuickBook", 20);
            }
            set
            {
                Cfg.SetInt(PhotoBookValuesCS, "NumberOfPagesDuplexQuickBook", value);
            }
        }

        /// <summary>
        /// The current number of pages that a premium book has when auto-populating is not used. 
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_PagesPerPremiumBook
        {
            get
            {
                return Cfg.GetInt(PhotoBookValuesCS, "NumberOfPagesPremium", 50);
            }
            set
            {
                Cfg.SetInt(PhotoBookValuesCS, "NumberOfPagesPremium", value);
            }
        }

        public int Current_PagesPerDuplexOffsiteBook
        {
            get
            {
                return Cfg.GetInt(PhotoBookValuesCS, "NumberOfPagesDuplexOffsite", 50);
            }
            set
            {
                Cfg.SetInt(PhotoBookValuesCS, "NumberOfPagesDuplexOffsite", value);
            }
        }

        public int Current_PagesPerDuplexProduct(string productIdentifier)
        {
            // get the product bundles 
            IBOFactory factory = new BOFactory();
            IRowCollection bundles = (IRowCollection)factory.GetBO("ProductBundleCollection", true);
            IRow[] rows = bundles.GetRows(true, "BundleName = '" + EscapeFilterValue(productIdentifier) + "'");

            if (rows.Length == 0)
            {
                return 0;
            }
            else
            {
                return (int)rows[0]["Quantity"];
            }
        }

        public int Current_PagesPerBook_ForProduct(string productIdentifier)
        {
            return Current_PagesPerBook_ForProduct(productIdentifier, false);
        }

        public int Current_PagesPerBook_ForProduct(string productIdentifier, bool isDuplex)
        {
            return Current_PagesPerBook_ForProduct(productIdentifier, isDuplex, false);
        }

        public int Current_PagesPerBook_ForProduct(string productIdentifier, bool isDuplex, bool isPremium)
        {
            return Current_PagesPerBook_ForProduct(productIdentifier, isDuplex, isPremium, false);
        }

        public int Current_PagesPerBook_ForProduct(string productIdentifier, bool isDuplex, bool isPremium, bool isOffsite)
        {
            string overridePath = PhotoBookPrivateValuesCS + "\\NumberOfPagesOverride";
            if (Cfg.ValueExists(overridePath, productIdentifier))
            {
                return Cfg.GetInt(overridePath, productIdentifier);
            }
            else if (isDuplex)
            {
                if (isPremium)
                {
                    return Current_MaxPagesPerPremiumBook;
                }
                else
                {
                    if (isOffsite)
                    {
                        return Current_MaxPagesPerDuplexOffsiteBook;
                    }
                    return Current_PagesPerDuplexBook;
                }
            }
            else
            {
                return Current_PagesPerBook;
            }
        }

        public void SetCurrent_PagesPerBook_ForProduct(string productIdentifier, int val)
        {
            string overridePath = PhotoBookPrivateValuesCS + "\\NumberOfPagesOverride";
            Cfg.SetInt(overridePath, productIdentifier, val);
        }



        /// <summary>
        /// The minimum and maximum number of pages that a book can have ForMaxPagesPerBook call center. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_MaxPagesPerBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerSingleBook"), "Max", 50); }
        }
        public int Min_MaxPagesPerBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerSingleBook"), "Min", 1); }
        }


        /// <summary>
        /// The minimum and maximum number of pages that a single book can have
        /// for max pages per call center. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_MaxPagesPerSingleBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerSingleBook"), "Max", 50); }
        }
        public int Min_MaxPagesPerSingleBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerSingleBook"), "Min", 1); }
        }

        /// <summary>
        /// The minimum and maximum number of pages that a duplex book can have
        /// for max pages per call center. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_MaxPagesPerDuplexBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerDuplexBook"), "Max", 25); }
        }
        public int Min_MaxPagesPerDuplexBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerDuplexBook"), "Min", 1); }
        }

        /// <summary>
        /// The minimum and maximum number of pages that a premium book book can have
        /// for max pages per call center. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_MaxPagesPerPremiumBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerPremiumBook"), "Max", 25); }
        }
        public int Min_MaxPagesPerPremiumBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerPremiumBook"), "Min", 1); }
        }

        /// <summary>
        /// The minimum and maximum number of pages that a duplex offsite book can have
        /// for max pages per call center. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_MaxPagesPerDuplexOffsiteBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerDuplexOffsiteBook"), "Max", 25); }
        }
        public int Min_MaxPagesPerDuplexOffsiteBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerDuplexOffsiteBook"), "Min", 1); }
        }


        /// <summary>
        /// The minimum and maximum number of pages that a single book can have. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_PagesPerSingleBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerSingleBook"), "Max", 50); }
        }
        public int Min_PagesPerSingleBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerSingleBook"), "Min", 1); }
        }


        /// <summary>
        /// The minimum and maximum number of pages that a duplex book can have. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_PagesPerDuplexBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerDuplexBook"), "Max", 25); }
        }
        public int Min_PagesPerDuplexBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerDuplexBook"), "Min", 1); }
        }


        /// <summary>
        /// The minimum and maximum number of pages that a premium book book can have. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_PagesPerPremiumBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerPremiumBook"), "Max", 25); }
        }
        public int Min_PagesPerPremiumBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerPremiumBook"), "Min", 1); }
        }

        /// <summary>
        /// The minimum and maximum number of pages that a duplex offsite book can have. 
        /// These value are stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public int Max_PagesPerDuplexOffsiteBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerDuplexOffsiteBook"), "Max", 25); }
        }
        public int Min_PagesPerDuplexOffsiteBook
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "MaxPagesPerDuplexOffsiteBook"), "Min", 1); }
        }


        /// <summary>
        /// The value that is set in OperaSettings.cfg for the maximum number of pages 
        /// a standard photobook or a single page photobook can have.
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_MaxPagesPerBook
        {
            get { return Cfg.GetInt(PhotoBookValuesCS, "MaxNumberOfSinglePages", 20); }
            set { Cfg.SetInt(PhotoBookValuesCS, "MaxNumberOfSinglePages", value); }
        }


        /// <summary>
        /// The value that is set in OperaSettings.cfg for the maximum number of pages 
        /// a standard photobook or a single page photobook can have.
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_MaxPagesPerSingleBook
        {
            get { return Cfg.GetInt(PhotoBookValuesCS, "MaxNumberOfSinglePages", 20); }
            set { Cfg.SetInt(PhotoBookValuesCS, "MaxNumberOfSinglePages", value); }
        }


        /// <summary>
        /// The value that is set in OperaSettings.cfg for the maximum number of pages 
        /// a standard Quick Book photobook can have.
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_MaxPagesPerSingleQuickBook
        {
            get { return Cfg.GetInt(PhotoBookValuesCS, "MaxNumberOfSingleQuickBookPages", 20); }
            set { Cfg.SetInt(PhotoBookValuesCS, "MaxNumberOfSingleQuickBookPages", value); }
        }


        /// <summary>
        /// The value that is set in OperaSettings.cfg for the maximum number of pages 
        /// a duplex photobook can have.
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_MaxPagesPerDuplexBook
        {
            get { return Cfg.GetInt(PhotoBookValuesCS, "MaxNumberOfDuplexPages", 10); }
            set { Cfg.SetInt(PhotoBookValuesCS, "MaxNumberOfDuplexPages", value); }
        }

        /// <summary>
        /// The value that is set in OperaSettings.cfg for the maximum number of pages 
        /// a duplex Quick Book photobook can have.
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_MaxPagesPerDuplexQuickBook
        {
            get { return Cfg.GetInt(PhotoBookValuesCS, "MaxNumberOfQuickBookDuplexPages", 20); }
            set { Cfg.SetInt(PhotoBookValuesCS, "MaxNumberOfQuickBookDuplexPages", value); }
        }

        /// <summary>
        /// The value that is set in OperaSettings.cfg for the maximum number of pages 
        /// a premium photobook can have.
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_MaxPagesPerPremiumBook
        {
            get { return Cfg.GetInt(PhotoBookValuesCS, "MaxNumberOfPremiumPages", 40); }
            set { Cfg.SetInt(PhotoBookValuesCS, "MaxNumberOfPremiumPages", value); }
        }

        /// <summary>
        /// The value that is set in OperaSettings.cfg for the maximum number of pages 
        /// a duplex offsite photobook can have.
        /// This setting is stored in the OperaSettingsValues.cfg file. 
        /// </summary>
        public int Current_MaxPagesPerDuplexOffsiteBook
        {
            get { return Cfg.GetInt(PhotoBookValuesCS, "MaxNumberOfDuplexOffsitePages", 40); }
            set { Cfg.SetInt(PhotoBookValuesCS, "MaxNumberOfDuplexOffsitePages", value); }
        }

        /// <summary>
        /// Gets the maximum number of pages allowable for this product
        /// </summary>
        public int Current_MaxPagesPerBook_ForProduct(string productIdentifier)
        {
            string overridePath = PhotoBookPrivateValuesCS + "\\MaxNumberOfPagesOverride";
            if (Cfg.ValueExists(overridePath, productIdentifier))
            {
                // return the value from the full path! 
                return Cfg.GetInt(overridePath, productIdentifier);
            }
            else
            {
                return Current_MaxPagesPerBook;
            }
        }

        /// <summary>
        /// Determines the action of warning dialog of inserting pages
        /// </summary>
        public bool DelayAddPagesDialog
        {
            get
            {
                bool retid = false;
                if (Cfg.ValueExists(PhotoBookPrivateValuesCS, "DelayAddPagesDialog"))
                {
                    retid = Cfg.GetBool(PhotoBookPrivateValuesCS, "DelayAddPagesDialog");
                }
                return retid;
            }
            set
            {
                if (Cfg.ValueExists(PhotoBookPrivateValuesCS, "DelayAddPagesDialog"))
                {
                    Cfg.SetBool(PhotoBookPrivateValuesCS, "DelayAddPagesDialog", value);
                }
            }
        }

        /// <summary>
        /// Determines if optimal images per page is used to split/merge
        /// uneven number of image with warning to User
        /// </summary>
        public bool EnableOptimalImagesPerPageCheck
        {
            get
            {
                bool retid = false;
                if (Cfg.ValueExists(PhotoBookPrivateValuesCS, "EnableOptimalImagesPerPageCheck"))
                {
                    retid = Cfg.GetBool(PhotoBookPrivateValuesCS, "EnableOptimalImagesPerPageCheck");
                }
                return retid;
            }
            set
            {
                if (Cfg.ValueExists(PhotoBookPrivateValuesCS, "EnableOptimalImagesPerPageCheck"))
                {
                    Cfg.SetBool(PhotoBookPrivateValuesCS, "EnableOptimalImagesPerPageCheck", value);
                }
            }
        }


        /// <summary>
        /// The current print page numbers state. 
        /// This setting is stored in the Opera profile. 
        /// </summary>
        public bool PrintPageNumbers
        {
            get { return Cfg.GetBool(PhotoBookValuesCS, "PrintPageNumbers", true); }
            set { Cfg.SetBool(PhotoBookValuesCS, "PrintPageNumbers", value); }
        }




        /// <summary>
        /// The current duplex printing state. 
        /// This setting is stored in the Opera profile. 
        /// </summary>
        public bool DuplexPrinting
        {
            get { return Cfg.GetBool(PhotoBookValuesCS, "DuplexPrinting", true); }
            set { Cfg.SetBool(PhotoBookValuesCS, "DuplexPrinting", value); }
        }




        /// <summary>
        /// Get the instruction text for the Opera PhotoBook 
        /// </summary>
        public virtual string InstructionText
        {
            get { return "FormSetupPhotoBook.Message"; }
        }


        public int GetDefaultImagesPerPage(string productID)
        {
            IBOFactory factory = new BOFactory();
            IRowCollection rows = (IRowCollection)factory.GetBO("ProductPropertyCollection", true);
            IRow[] rowList = rows.GetRows(true, "productIdentifier = '" + EscapeFilterValue(productID) + "' AND propertyName = 'MaxNumInputsPerPage'");
            int retVal = 1;
            if (rowList.Length > 0)
            {
                string perPage = (string)(rowList[0]["propertyValue"]).ToString();
                retVal = System.Convert.ToInt32(perPage);
            }
            return retVal;
        }
        public string GetProductProperty(string productID, string propertyName)
        {
            IBOFactory factory = new BOFactory();
            IRowCollection rows = (IRowCollection)factory.GetBO("ProductPropertyCollection", true);
            IRow[] rowList = rows.GetRows(true, "productIdentifier = '" + EscapeFilterValue(productID) + "' AND propertyName = '" + EscapeFilterValue(propertyName) + "'");
            string value = null;
            if (rowList.Length > 0)
            {
                value = (string)(rowList[0]["propertyValue"]).ToString();
            }
            return value;
        }

        // Whether the photobook override is enabled in the private photobook settings.
        public bool IsPhotobookOverrideEnabled
        {
            get
            {
                return Cfg.GetBool(PhotoBookPrivateValuesCS, "EnablePhotoBookOverride", false);
            }
        }


        // 
        // PhotoBook Values class 
        // This class contains the cutout settings for a photobook 
        // 
        public class CutOutHelper
        {
            public bool IsOn;

            public CutOutHelper()
            {
            }

            public CutOutHelper(CutOutHelper cutout)
            {
                this.IsOn = cutout.IsOn;
            }
        }

        /// <summary>
        /// Retrieves the cutout information the current Cfg value
        /// All sizes of books contain something in the cutout area. 
        /// </summary>
        /// <param name="PhotoBookProductSize"></param>
        /// <returns></returns>
        public PhotoBookHelper.CutOutHelper GetCutOutInfoForSize(string PhotoBookProductSize)
        {
            CutOutHelper info = new CutOutHelper();
            string CutOutPath = Path.Combine(PhotoBookValuesCS, "CutOut");
            string CutOutPrivatePath = Path.Combine(PhotoBookPrivateValuesCS, "CutOut");
            info.IsOn = Cfg.GetBool(CutOutPath, PhotoBookProductSize, GetDefaultIsCutoutOn(PhotoBookProductSize));
            return info;
        }

        private bool GetDefaultIsCutoutOn(string photoBookProductSize)
        {
            return (_cutoutDefaultOn.ContainsKey(photoBookProductSize) && _cutoutDefaultOn[photoBookProductSize]);
        }

        public PhotoBookHelper.CutOutHelper GetCutOutOverrideInfoForSize(string VendorID, string PhotoBookProductSize)
        {
            CutOutHelper info = GetCutOutInfoForSize(PhotoBookProductSize);
            String CutOutOverridePath = Path.Combine(PhotoBookPrivateValuesCS, VendorID);
            if (Cfg.KeyExists(CutOutOverridePath))
            {
                // need to get the Cutout property and see what the value is overriden. 
                String CutOutPath = Path.Combine(Path.Combine(CutOutOverridePath, "CutOut"), PhotoBookProductSize);
                if (Cfg.KeyExists(CutOutPath))
                {
                    // right now there isn't a different order. This is because it wasn't needed. 
                }
            }

            return info;
        }

        public double GetImageKeepOutArea(string PhotoBookProductSize)
        {
            string SettingsPath = Path.Combine(PhotoBookPrivateValuesCS, "ImageKeepOutArea");
            return Cfg.GetDouble(SettingsPath, PhotoBookProductSize, 0);
        }

        public double GetOverrideRMarginImageKeepOutArea(string VendorID, string PhotoBookProductSize)
        {
            double retVal = this.GetImageKeepOutArea(PhotoBookProductSize);
            String Settings = Path.Combine(PhotoBookPrivateValuesCS, VendorID.ToUpper());
            if (Cfg.KeyExists(Settings))
            {
                String RightKeepOut = Path.Combine(Settings, "RightMarginImageKeepOutArea");
                if (Cfg.KeyExists(RightKeepOut))
                {
                    retVal = Cfg.GetDouble(RightKeepOut, PhotoBookProductSize, retVal);
                }
            }
            return retVal;
        }
        public bool GetUseFirstPageAsTitlePageBackground(string VendorID)
        {
            bool retVal = false;
            String Settings = Path.Combine(PhotoBookPrivateValuesCS, VendorID.ToUpper());
            if (Cfg.KeyExists(Settings))
            {
                retVal = Cfg.GetBool(Settings, "UseFirstPageAsTitlePageBackground", false);
            }
            return retVal;
        }


        /// <summary>
        /// Saves the cutout state for the product size to the current settings Cfg file
        /// </summary>
        /// <param name="PhotoBookProductSize"></param>
        /// <param name="IsCutOutOn"></param>
        public void SetCutOutForSize(string PhotoBookProductSize, bool IsCutOutOn)
        {
            string CutOutPath = Path.Combine(PhotoBookValuesCS, "CutOut");
            Cfg.SetBool(CutOutPath, PhotoBookProductSize, IsCutOutOn);
        }

        /// <summary>
        /// True when the product's books can have a clear cover (the private ClearCover setting of the product)
        /// </summary>
        public bool IsClearCoverAvailable(string productId)
        {
            return Cfg.GetBool(Path.Combine(PhotoBookPrivateValuesCS, "ClearCover"), productId, false);
        }

        /// <summary>
        /// The clear cover state of the product (IsOn: its books get the clear cover), kept like the cutout state
        /// </summary>
        public PhotoBookHelper.CutOutHelper GetClearCoverInfoForSize(string productId)
        {
            CutOutHelper info = new CutOutHelper();
            info.IsOn = Cfg.GetBool(Path.Combine(PhotoBookValuesCS, "ClearCover"), productId, false);
            return info;
        }

        /// <summary>
        /// True when the destination property (Duplex, Premium, Offsite...) is "true" for the first destination that
        /// makes the product for the task's media type (behind the counter for the BehindTheCounterThermal destination)
        /// </summary>
        public bool IsProductPropertyForDest(string productId, string propName, Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            string mediaType = state.Contains("media-type") ? state["media-type"].ToString() : null;
            string destCategory = state.Contains("Destination") ? state["Destination"] as string : null;
            bool isBTC = "BehindTheCounterThermal".Equals(destCategory);

            string[] destinations = null;
            Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productId, mediaType, isBTC, out destinations);
            string destName = destinations != null && destinations.Length != 0 ? destinations[0] : null;
            string value = Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.GetPropertyForDestination(destName, propName);
            return value != null && value.ToLower().Equals("true");
        }

        /// <summary>
        /// The path of the custom cover's preview glyph (its glyph key resolved in the media), null when it has none
        /// </summary>
        public string GetCCovPreviewGlyphPath(CCovInfo ccovInfo)
        {
            if (ccovInfo == null || string.IsNullOrEmpty(ccovInfo.BookCoverPreviewPath))
                return null;
            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetBitmapPath(ccovInfo.BookCoverPreviewPath);
        }


        /// <summary>
        /// Returns the current print  finish for the product size specified. 
        /// The finish can be either "Glossy" or "Matte". 
        /// By default this value is "Glossy" 
        /// This setting is stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public string GetPrintFinish(string PhotoBookProductSize)
        {
            string PhotoBookPrintFinish = "Glossy";

            string fullPath = Path.Combine(PhotoBookPrivateValuesCS, "PrintFinish");

            String value = Cfg.GetString(fullPath, PhotoBookProductSize, "glossy");

            switch (value.ToLower())
            {
                case "glossy":
                    PhotoBookPrintFinish = "Glossy";
                    break;
                case "matte":
                    PhotoBookPrintFinish = "Matte";
                    break;
            }

            return PhotoBookPrintFinish;
        }

        /// <summary>
        /// Whether the binding margin should be displayed, depending on the product size. 
        /// This setting is stored in the OperaSettingsPrivate.cfg file. 
        /// </summary>
        public bool ShowBindingMargin(string PhotoBookProductSize)
        {
            string fullPath = Path.Combine(Path.Combine(PhotoBookPrivateValuesCS, "BindingMargin"), "DisplayBindingMargin");
            return Cfg.GetBool(fullPath, PhotoBookProductSize, true);
        }

        /// <summary>
        /// Whether the binding margin should be displayed, depending on the product size and destination.
        /// This setting is stored in the OperaSettingsPrivateDestination.cfg file. 
        /// </summary>
        public bool ShowBindingMarginDestinationOverride(string PhotoBookProductSize, string destination)
        {
            bool returnVal = ShowBindingMargin(PhotoBookProductSize);
            if (destination != null)
            {
                string fullPath = Path.Combine(PhotoBookPrivateValuesCS, destination);
                if (Cfg.KeyExists(fullPath))
                {
                    string bindingPath = Path.Combine(fullPath, "DisplayBindingMargin");
                    if (Cfg.KeyExists(bindingPath))
                    {
                        returnVal = Cfg.GetBool(bindingPath, PhotoBookProductSize, false);
                    }
                }
            }
            return returnVal;
        }

        /// <summary>
        /// The Photobook can have more than one cover. This routine 
        /// compiles the definition data on the covers. 
        /// </summary>
        /// <param name="IsEnabled">Return only the enabled covers</param>
        /// <returns></returns>
        public PhotoBookCoverDefinition[] GetAllPhotoBookCoverDefinitions(bool IsEnabled)
        {
            ArrayList arrayLst = new ArrayList();
            foreach (string product in productsizes)
            {
                PhotoBookCoverDefinition[] defs = GetPhotoBookCoverDefinitions(product, IsEnabled);
                foreach (PhotoBookCoverDefinition def in defs)
                {
                    arrayLst.Add(def);
                }
            }
            PhotoBookCoverDefinition[] retbdList = new PhotoBookCoverDefinition[arrayLst.Count];
            arrayLst.CopyTo(retbdList);
            return retbdList;
        }

        /// <summary>
        /// The Photobook can have more than one cover. This routine 
        /// compiles the definition data on the covers. 
        /// </summary>
        /// <param name="size">The selected photobook format</param>
        /// <param name="IsEnabled">Return only the enabled covers</param>
        /// <returns></returns>
        public PhotoBookCoverDefinition[] GetPhotoBookCoverDefinitions(string size, bool IsEnabled)
        {
            IBOFactory factory = new BOFactory();
            IRowCollectionWithMandatoryFields crossXref = (IRowCollectionWithMandatoryFields)factory.GetBO("ProductBookCoverXRefCollection", true);
            IRow[] xrefRows = crossXref.GetRows(true, "productIdentifier = '" + EscapeFilterValue(size) + "'");

            ArrayList arrayLst = new ArrayList();

            foreach (IRow singlexRef in xrefRows)
            {
                string bookID = (string)singlexRef["BookCoverIdentifier"];
                string path = Path.Combine(PhotoBookCoverPrivateValuesCS, size);

                PhotoBookCoverDefinition def = new PhotoBookCoverDefinition(factory, size, bookID, path);
                if ((!IsEnabled) || (def.Enabled))
                {
                    arrayLst.Add(def);
                }
            }
            PhotoBookCoverDefinition[] retbdList = new PhotoBookCoverDefinition[arrayLst.Count];
            arrayLst.CopyTo(retbdList);

            return retbdList;
        }

        public int nPhotoBookCoverDefinitionModified(PhotoBookCoverDefinition[] data)
        {
            int i = 0;
            if (data != null)
            {
                foreach (PhotoBookCoverDefinition def in data)
                {
                    if (def.Modified)
                    {
                        i++;
                    }
                }
            }
            return i;
        }

        public int UpdateModifiedPhotoBookCoverDefinitions(PhotoBookCoverDefinition[] data)
        {
            int i = 0;
            if (data != null)
            {
                foreach (PhotoBookCoverDefinition def in data)
                {
                    if (def.UpdateIfModified())
                    {
                        i++;
                    }
                }
            }
            return i;
        }

        ///<summary>
        ///Update photobook product information that may have been
        /// changed at the start of this session. 
        /// This is because Opera has to read values from the cfg 
        /// file and modify the database based on those values. 
        ///</summary>
        public void UpdateAllPhotobookDatabaseItems()
        {
            UpdatePhotobookDatabaseItems();
            UpdateCoverDatabaseItems();
            UpdatePhotobookPicsPerPageDatabaseItems();
        }

        ///<summary>
        ///Update photobook cover product information that may have been
        /// changed at the start of this session. 
        /// This is because Opera has to read values from the cfg 
        /// file and modify the database based on those values. 
        ///</summary>
        public void UpdateCoverDatabaseItems()
        {
            // After the service up, it connects the printer/DP server and uses the confguration
            // parameters. The following code updates the database item list for Photo Books.

            // set a few specific Photobooks
            IBOFactory factory = new BOFactory();
            string[] products = GetPhotobookProducts(factory, ProdCat_PhotoBook);
            for (int i = 0; i < products.Length; i++)
            {
                SaveCutoutProductProperty(factory, products[i], GetCutOutInfoForSize(products[i]).IsOn);
            }

            products = GetPhotobookProducts(factory, ProdCat_PhotobookDuplex);
            for (int i = 0; i < products.Length; i++)
            {
                SaveCutoutProductProperty(factory, products[i], GetCutOutInfoForSize(products[i]).IsOn);
            }

            products = GetPhotobookProducts(factory, ProdCat_PhotobookDuplexThermal);
            for (int i = 0; i < products.Length; i++)
            {
                SaveCutoutProductProperty(factory, products[i], GetCutOutInfoForSize(products[i]).IsOn);
            }

            products = GetPhotobookProducts(factory, ProdCat_PhotobookDuplexOffsite);
            for (int i = 0; i < products.Length; i++)
            {
                SaveCutoutProductProperty(factory, products[i], GetCutOutInfoForSize(products[i]).IsOn);
            }
        }

        ///<summary>
        ///Update photobook product information that may have been
        /// changed at the start of this session. 
        /// This is because Opera has to read values from the cfg 
        /// file and modify the database based on those values. 
        ///</summary>
        public void UpdatePhotobookDatabaseItems()
        {
            // After the service up, it connects the printer/DP server and uses the confguration
            // parameters. The following code updates the database item list for Photo Books.

            // set a few specific Photobooks
            IBOFactory factory = new BOFactory();
            string[] products = GetPhotobookProducts(factory, ProdCat_PhotoBook);
            for (int i = 0; i < products.Length; i++)
            {
                SaveDefaultPages(factory, products[i], Current_PagesPerSingleBook);
                SaveProductProperty(factory, products[i], "SuggestedMinNumPages", Current_PagesPerSingleBook.ToString());
                SaveProductProperty(factory, products[i], "MarginFrontLeft", Current_BindingMargin.ToString());
                SaveProductProperty(factory, products[i], "AbsoluteMaxNumPages", Current_MaxPagesPerSingleBook.ToString());
                SaveCutoutProductProperty(factory, products[i], GetCutOutInfoForSize(products[i]).IsOn);
            }

            products = GetPhotobookProducts(factory, ProdCat_PhotobookDuplex);
            for (int i = 0; i < products.Length; i++)
            {
                SaveDefaultPages(factory, products[i], Current_PagesPerDuplexBook);
                SaveProductProperty(factory, products[i], "SuggestedMinNumPages", Current_PagesPerDuplexBook.ToString());
                SaveProductProperty(factory, products[i], "AbsoluteMaxNumPages", Current_MaxPagesPerDuplexBook.ToString());
                SaveCutoutProductProperty(factory, products[i], GetCutOutInfoForSize(products[i]).IsOn);
            }

            products = GetPhotobookProducts(factory, ProdCat_PhotobookDuplexThermal);
            for (int i = 0; i < products.Length; i++)
            {
                SaveDefaultPages(factory, products[i], Current_PagesPerPremiumBook);
                SaveProductProperty(factory, products[i], "SuggestedMinNumPages", Current_PagesPerPremiumBook.ToString());
                SaveProductProperty(factory, products[i], "MarginFrontLeft", Current_BindingMargin.ToString());
                SaveProductProperty(factory, products[i], "MarginBackRight", Current_BindingMargin.ToString());
                SaveProductProperty(factory, products[i], "AbsoluteMaxNumPages", Current_MaxPagesPerPremiumBook.ToString());
                SaveCutoutProductProperty(factory, products[i], GetCutOutInfoForSize(products[i]).IsOn);
            }

            products = GetPhotobookProducts(factory, ProdCat_PhotobookDuplexThermalCCov);
            for (int i = 0; i < products.Length; i++)
            {
                SaveDefaultPages(factory, products[i], Current_PagesPerPremiumBook + CCOV_ADJUST);
                SaveProductProperty(factory, products[i], "SuggestedMinNumPages", (Current_PagesPerPremiumBook + CCOV_ADJUST).ToString());
                SaveProductProperty(factory, products[i], "AbsoluteMaxNumPages", (Current_MaxPagesPerPremiumBook + CCOV_ADJUST).ToString());
            }


            products = GetPhotobookProducts(factory, ProdCat_PhotobookDuplexOffsite);
            for (int i = 0; i < products.Length; i++)
            {
                SaveDefaultPages(factory, products[i], Current_PagesPerDuplexOffsiteBook);
                SaveProductProperty(factory, products[i], "SuggestedMinNumPages", (Current_PagesPerDuplexOffsiteBook).ToString());
                SaveProductProperty(factory, products[i], "MarginFrontLeft", Current_BindingMargin.ToString());
                SaveProductProperty(factory, products[i], "MarginBackRight", Current_BindingMargin.ToString());
                SaveProductProperty(factory, products[i], "AbsoluteMaxNumPages", (Current_MaxPagesPerDuplexOffsiteBook).ToString());
                SaveCutoutProductProperty(factory, products[i], GetCutOutInfoForSize(products[i]).IsOn);
            }

            products = GetPhotobookProducts(factory, ProdCat_QuickBook);
            for (int i = 0; i < products.Length; i++)
            {
                SaveDefaultPages(factory, products[i], Current_PagesPerSingleQuickBook);
                SaveProductProperty(factory, products[i], "AbsoluteMaxNumPages", Current_MaxPagesPerSingleQuickBook.ToString());
            }

            products = GetPhotobookProducts(factory, ProdCat_QuickBookDuplex);
            for (int i = 0; i < products.Length; i++)
            {
                SaveDefaultPages(factory, products[i], Current_PagesPerDuplexQuickBook);
                SaveProductProperty(factory, products[i], "AbsoluteMaxNumPages", Current_MaxPagesPerDuplexQuickBook.ToString());
            }
        }

        public void UpdatePhotobookPicsPerPageDatabaseItems()
        {
            // After the service up, it connects the printer/DP server and uses the confguration
            // parameters. The following code updates the database item list for Photo Books.

            // set a few specific Photobooks
            IBOFactory factory = new BOFactory();
            string[] products = GetPhotobookProducts(factory, "ProdCat_PhotoBook_SmallSide_4");
            for (int i = 0; i < products.Length; i++)
            {
                SaveProductProperty(factory, products[i], "IdealNumInputsPerPage", Current_OptiPicsPerPage_BookSize4.ToString());
            }

            products = GetPhotobookProducts(factory, "ProdCat_PhotoBook_SmallSide_5");
            for (int i = 0; i < products.Length; i++)
            {
                SaveProductProperty(factory, products[i], "IdealNumInputsPerPage", Current_OptiPicsPerPage_BookSize5.ToString());
            }

            products = GetPhotobookProducts(factory, "ProdCat_PhotoBook_SmallSide_6");
            for (int i = 0; i < products.Length; i++)
            {
                SaveProductProperty(factory, products[i], "IdealNumInputsPerPage", Current_OptiPicsPerPage_BookSize6.ToString());
            }

            products = GetPhotobookProducts(factory, "ProdCat_PhotoBook_SmallSide_8");
            for (int i = 0; i < products.Length; i++)
            {
                SaveProductProperty(factory, products[i], "IdealNumInputsPerPage", Current_OptiPicsPerPage_BookSize8.ToString());
            }
        }

        private void SaveProductProperty(IBOFactory factory, string product, string propName, string propValue)
        {
            IRowCollection rows = (IRowCollection)factory.GetBO("ProductPropertyCollection", true);
            IRow[] rowList = rows.GetRows(true, "productIdentifier = '" + EscapeFilterValue(product) + "' AND propertyName = '" + EscapeFilterValue(propName) + "'");
            foreach (IRow row in rowList)
            {
                row["propertyValue"] = propValue;
            }
            rows.Update();
        }

        private void SaveDefaultPages(IBOFactory factory, string product, int pages)
        {
            string name = null;

            if (pages == 1)
            {
                name = "1 Page";
            }
            else
            {
                name = pages.ToString() + " Pages";
            }

            IRowCollection bundles = (IRowCollection)factory.GetBO("ProductBundleCollection", true);
            IRow[] rows = bundles.GetRows(true, "BundleName = '" + EscapeFilterValue(product) + "'");
            foreach (IRow row in rows)
            {
                row["UIName"] = name;
                row["Quantity"] = pages;
            }
            bundles.Update();
        }

        private void SaveCutoutProductProperty(IBOFactory factory, string product, bool cutoutOn)
        {
            IRowCollection rows = (IRowCollection)factory.GetBO("ProductPropertyCollection", true);
            string cutout = "TitlePageFileName";
            string defcutout = "DefaultTitlePageFileName";
            string value = "";
            if (cutoutOn)
            {
                IRow[] rowList = rows.GetRows(true, "productIdentifier = '" + EscapeFilterValue(product) + "' AND propertyName = '" + defcutout + "'");
                if (rowList.Length > 0)
                {
                    value = (string)rowList[0]["propertyValue"];
                }
            }

            IRow[] rowList1 = rows.GetRows(true, "productIdentifier = '" + EscapeFilterValue(product) + "' AND propertyName = '" + cutout + "'");
            foreach (IRow row in rowList1)
            {
                row["propertyValue"] = value;
            }

            rows.Update();
        }
        private string[] GetPhotobookProducts(IBOFactory factory, string category)
        {
            IRowCollection ctopCollection = (IRowCollection)factory.GetBO("CategoryToProductXRefCollection", true);
            IRow[] ctopRows = ctopCollection.GetRows(true, "categoryName = '" + EscapeFilterValue(category) + "'");

            string[] ret = new string[ctopRows.Length];
            int iter = 0;
            foreach (IRow ctopRow in ctopRows)
            {
                ret[iter] = (string)ctopRow["ProductIdentifier"];
                iter++;
            }
            return ret;
        }

        // Doubles single quotes so a value can be placed inside a quoted row filter.
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Return a list of cover id's for a given product id
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public List<CCovInfo> GetCCovList(string productId)
        {
            var retVal = new List<CCovInfo>();

            try
            {
                var factory = new BOFactory();

                // get list of cover ids from product/cover xref
                var productBookCoverXRefs = (IRowCollectionWithMandatoryFields)factory.GetBO("ProductBookCoverXRefCollection", true);
                var rows = productBookCoverXRefs.GetRows(true, string.Format("productIdentifier = '{0}'", EscapeFilterValue(productId)));

                foreach (var row in rows)
                {
                    // load actual cover details and copy over the information we need
                    var bookCoverCollection = (IRowCollectionWithMandatoryFields)factory.GetBO("BookCoverCollection", true);
                    var coverRows = bookCoverCollection.GetRows(true, string.Format("Identifier = '{0}'", EscapeFilterValue(Convert.ToString(row["BookCoverIdentifier"]))));
                    foreach (var coverRow in coverRows)
                    {
                        retVal.Add(new CCovInfo((string)coverRow["Identifier"], (string)coverRow["UINameKey"], (string)coverRow["UIGlyphKey"],productId));
                    }
                }

            }
            catch (Exception e)
            {
                Velneto.RetailPlatform.BusinessObjects.Logger.LogError("error in GetCCovList: " + e.Message);
            }

            return retVal;
        }

        public bool UseUserImageAsBackground
        {
            get { return PhotoBookHelper._UseUserImageAsBackground; }
            set { PhotoBookHelper._UseUserImageAsBackground = value; }
        }
        public Velneto.RetailPlatform.SpecialtyProduct.Common.ColorEffectType BackgroundColorEffect
        {
            get { return PhotoBookHelper._ColorEffect; }
            set { PhotoBookHelper._ColorEffect = value; }
        }

        public int Current_OptiPicsPerPage_BookSize4
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookValuesCS, "OptimalPicsPerPage"), "BookSize4", 2); }
            set { Cfg.SetInt(Path.Combine(PhotoBookValuesCS, "OptimalPicsPerPage"), "BookSize4", value); }
        }
        public int Max_OptiPicsPerPage_BookSize4
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "OptimalPicsPerPage", "BookSize4"), "Max", 4); }
        }
        public int Min_OptiPicsPerPage_BookSize4
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "OptimalPicsPerPage", "BookSize4"), "Min", 2); }
        }

        public int Current_OptiPicsPerPage_BookSize5
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookValuesCS, "OptimalPicsPerPage"), "BookSize5", 3); }
            set { Cfg.SetInt(Path.Combine(PhotoBookValuesCS, "OptimalPicsPerPage"), "BookSize5", value); }
        }
        public int Max_OptiPicsPerPage_BookSize5
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "OptimalPicsPerPage", "BookSize5"), "Max", 5); }
        }
        public int Min_OptiPicsPerPage_BookSize5
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "OptimalPicsPerPage", "BookSize5"), "Min", 2); }
        }

        public int Current_OptiPicsPerPage_BookSize6
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookValuesCS, "OptimalPicsPerPage"), "BookSize6", 3); }
            set { Cfg.SetInt(Path.Combine(PhotoBookValuesCS, "OptimalPicsPerPage"), "BookSize6", value); }
        }
        public int Max_OptiPicsPerPage_BookSize6
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "OptimalPicsPerPage", "BookSize6"), "Max", 6); }
        }
        public int Min_OptiPicsPerPage_BookSize6
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "OptimalPicsPerPage", "BookSize6"), "Min", 2); }
        }

        public int Current_OptiPicsPerPage_BookSize8
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookValuesCS, "OptimalPicsPerPage"), "BookSize8", 4); }
            set { Cfg.SetInt(Path.Combine(PhotoBookValuesCS, "OptimalPicsPerPage"), "BookSize8", value); }
        }
        public int Max_OptiPicsPerPage_BookSize8
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "OptimalPicsPerPage", "BookSize8"), "Max", 8); }
        }
        public int Min_OptiPicsPerPage_BookSize8
        {
            get { return Cfg.GetInt(Path.Combine(PhotoBookPrivateValuesCS, "OptimalPicsPerPage", "BookSize8"), "Min", 4); }
        }

        public enum PhotobookFeatureType { UNKNOWN, Thermal, Duplex, DuplexThermal, DuplexThermalCCov, DuplexOffsite, QuickBook, QuickBookDuplex,
            // the kinds of a hub's photo books (media type Hub) that the photo book select screen tells apart
            Simplex, Premium, DuplexPremium, PremiumOffsite, OffsiteOnly,
            // the softcover photo book select screen's (011) kinds and spelling
            PremiumCoverbook, PremiumCoverbookYearbook, Offsite = OffsiteOnly,
            // the XL simple picture book selection's (224) spellings: not known yet, single sided, quick book and photo book duplex
            none = UNKNOWN, simplex = Simplex, qbDuplex = QuickBookDuplex, slpDuplex = Duplex }

        /// determines the 'category' of photobooks in the running param productIdentifier        
        public PhotoBookHelper.PhotobookFeatureType GetPhotobookFeatureType(string productIdentifier)
        {
            PhotoBookHelper.PhotobookFeatureType type = PhotoBookHelper.PhotobookFeatureType.UNKNOWN;

            if (string.IsNullOrEmpty(productIdentifier))
                return type;

            BOFactory factory = new BOFactory();
            try
            {
                List<string> products = new List<string>(this.GetPhotobookProducts(factory, PhotoBookHelper.ProdCat_PhotoBook));
                if (products.Contains(productIdentifier))
                    return PhotoBookHelper.PhotobookFeatureType.Thermal;

                products = new List<string>(this.GetPhotobookProducts(factory, PhotoBookHelper.ProdCat_PhotobookDuplex));
                if (products.Contains(productIdentifier))
                    return PhotoBookHelper.PhotobookFeatureType.Duplex;

                products = new List<string>(this.GetPhotobookProducts(factory, PhotoBookHelper.ProdCat_PhotobookDuplexThermal));
                if (products.Contains(productIdentifier))
                    return PhotoBookHelper.PhotobookFeatureType.DuplexThermal;

                products = new List<string>(this.GetPhotobookProducts(factory, PhotoBookHelper.ProdCat_PhotobookDuplexThermalCCov));
                if (products.Contains(productIdentifier))
                    return PhotoBookHelper.PhotobookFeatureType.DuplexThermalCCov;

                products = new List<string>(this.GetPhotobookProducts(factory, PhotoBookHelper.ProdCat_PhotobookDuplexOffsite));
                if (products.Contains(productIdentifier))
                    return PhotoBookHelper.PhotobookFeatureType.DuplexOffsite;

                products = new List<string>(this.GetPhotobookProducts(factory, PhotoBookHelper.ProdCat_QuickBookDuplex));
                if (products.Contains(productIdentifier))
                    return PhotoBookHelper.PhotobookFeatureType.QuickBookDuplex;

                products = new List<string>(this.GetPhotobookProducts(factory, PhotoBookHelper.ProdCat_QuickBook));
                if (products.Contains(productIdentifier))
                    return PhotoBookHelper.PhotobookFeatureType.QuickBook;

            }
            catch (Exception ex)
            {
                m_EventLogger.LogErr("GetPhotobookFeatureType: err " + ex.Message);
                type = PhotoBookHelper.PhotobookFeatureType.UNKNOWN;
            }

            return type;
        }


        // 
        // PhotoBook Cover Values from configuration file. 
        // 
        public class PhotoBookCoverDefinition : IComparable
        {
            private bool _enabled, _initEnabled;
            private string _label, _button;
            private PhotoBookHelper.CutOutHelper _cutout;
            private bool _modified;
            private string _path;
            private IRow _bookRow;
            private string _size;
            private string _titlePageCTSpath;
            private bool _hasTitlePage;
            private string _bookID;


            public PhotoBookCoverDefinition(IBOFactory factory, string size, string bookID, string path)
            {
                IRowCollectionWithMandatoryFields bookCoverCollection = (IRowCollectionWithMandatoryFields)factory.GetBO("BookCoverCollection", true);
                IRow[] rows = bookCoverCollection.GetRows(true, "Identifier = '" + PhotoBookHelper.EscapeFilterValue(bookID) + "'");

                _path = path;

                if (rows.Length > 0)
                {
                    _bookRow = rows[0];
                    _enabled = (bool)rows[0]["IsEnabled"];
                    _initEnabled = _enabled;
                    _label = (string)rows[0]["UINameKey"];
                    _button = (string)rows[0]["UIGlyphKey"];
                    _size = size;
                    _hasTitlePage = (bool)rows[0]["HasTitlePage"];
                    _titlePageCTSpath = (string)rows[0]["TitlePageFileName"];
                    _bookID = bookID;
                    _modified = false;

                    _cutout = new CutOutHelper();
                    if (Cfg.ValueExists(path, "Width"))
                    {
                        _cutout.IsOn = true;
                    }
                    else
                    {
                        _cutout.IsOn = false;
                    }
                }
            }

            //implement IComparable CompareTo method
            public int CompareTo(object obj)
            {
                PhotoBookCoverDefinition def = obj as PhotoBookCoverDefinition;
                if (def == null)
                {
                    return 0;
                }

                return this._label.CompareTo(def._label);
            }

            public bool Enabled
            {
                get { return _enabled; }
                set
                {
                    _enabled = value;
                    if (_initEnabled != value)
                    {
                        _enabled = value;
                        _modified = true;
                    }
                    else
                    {
                        _modified = false;
                    }
                }
            }

            public bool Modified
            {
                get { return _modified; }
            }

            public bool UpdateIfModified()
            {
                if (_modified)
                {
                    if (_initEnabled != _enabled)
                    {
                        _bookRow["IsEnabled"] = _enabled;
                        _bookRow.Update();
                        _initEnabled = _enabled;    // copy the values and mark it as sync
                        return true;
                    }
                    else
                    {
                        Velneto.RetailPlatform.BusinessObjects.Logger.LogError("DataInconsistency in PhotoBookCoverDefinition UpdateIfModified.");
                        // it is a little failure within the modification logic.
                        return false;
                    }
                }
                return false;
            }

            public string Label
            {
                get { return _label; }
            }

            public string Size
            {
                get { return _size; }
            }

            public string Button
            {
                get { return _button; }
            }

            public string TitlePageFile
            {
                get { return _titlePageCTSpath; }
            }

            public bool HasTitlePage
            {
                get { return _hasTitlePage; }
            }

            public PhotoBookHelper.CutOutHelper CutOutForCover
            {
                get { return _cutout; }
            }

            public bool IsCutOutOn
            {
                get { return _cutout.IsOn; }
            }

            public string BookIdentifier
            {
                get { return this._bookID; }
            }
        }

        /// <summary>
        /// Storage structure for cover information, used by products with multiple covers.
        /// </summary>
        public class CCovInfo
        {
            private string _bookCoverId;
            private string _bookCoverLabel;
            private string _bookCoverPreviewPath;
            private string _productId;

            public CCovInfo(string bookCoverId, string bookCoverLabel, string bookCoverPreviewPath, string productId)
            {
                this._bookCoverId = bookCoverId;
                this._bookCoverLabel = bookCoverLabel;
                this._bookCoverPreviewPath = bookCoverPreviewPath;
                this._productId = productId;
            }

            public string BookCoverId
            {
                get { return _bookCoverId; }
            }

            public string BookCoverLabel
            {
                get { return _bookCoverLabel; }
            }

            public string BookCoverPreviewPath
            {
                get { return _bookCoverPreviewPath; }
            }

            public string ProductId
            {
                get { return this._productId; }
            }
        }


    }

}
