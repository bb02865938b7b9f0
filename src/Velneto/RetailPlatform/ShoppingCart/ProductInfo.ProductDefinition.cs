using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using Velneto.RetailPlatform.Imaging.Common ;
using Velneto.RetailPlatform.Imaging.Common.CTS ;
using Velneto.RetailPlatform.Imaging.ImageObjects ;
using Velneto.RetailPlatform.Imaging.Transforms ;
using Velneto.RetailPlatform.ObjectServices ;

using Imager = Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions;

using ImxProductCtsLib = IMXPRODUCTCTSCTRLLib;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// Provides the information needed to display/edit a product, as well as transform into a product.
    /// </summary>
    public partial class ProductInfo
    {
        /// <summary>
        /// Add a supplied (downloaded on-demand image) from IImageDataSupplier.SupplyData() to any of our inputs
        /// that support it.
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        public bool Fetch(Velneto.RetailPlatform.Imaging.Common.ImageSize res)
        {
            // Check each specific IRenderable that the UI knows we have and might want to boost.
            bool bRet = true;
            IRenderableNeedsABoost imgSrcBoost = null;
            foreach (ProductInput input in mInputs)
            {
                imgSrcBoost = null;
                if (!InputNeedsABoost(input, out imgSrcBoost))
                    continue;

                if (!imgSrcBoost.Fetch(res))
                {
                    bRet = false;
                }

            }
            return bRet;
        }

        bool InputNeedsABoost(ProductInput input, out IRenderableNeedsABoost imgSrcBoost)
        {
            imgSrcBoost = null;
            if (null == input)
                return false;

            // is the input an IImageSource, or one of its 
            // (Unsupplied IDataSupplier Forms)
            IImageSource source = GetImageSourceFromSupplier(input.InputObj);
            if (null == source)
                return false;

            // we found an IImageSource that could be an IRenderableNeedsABoost
            imgSrcBoost = source as IRenderableNeedsABoost; 
            if (null == imgSrcBoost)
                return false;

            // found out whether it needs a boost
            bool info = imgSrcBoost.NeedsABoost;
            if (false == info)
                return false;

            // otherwise - we found something that needs a boost. return it.
            return true;
        }

       

        private IImageSource GetImageSourceFromSupplier(object inputObj)
        {
            IImageDataSupplier supplier = inputObj as IImageDataSupplier;

            if (null == supplier)
            {
                // if this key is an IImageSource - we're done. We can't go
                // any deeper into the chain of recursion.
                return inputObj as IImageSource; // could be null we will return that
                // or a valid value.
             }
            else
            {
                // if we were an image supplier (not a source) and didn't supply
                // a source, we're done.
                if (null == supplier.Supplier)
                    return inputObj as IImageSource; // could be null, or we land on IImageSource

                return GetImageSourceFromSupplier(supplier.Supplier);


            }
            
        }

        private static int msNextUniqueId = 0;

        private static char[] comma = new char[] { ',' };

        // hard-code the background color because it never changes
        private static int msBackgroundColor0 = 255;
        private static int msBackgroundColor1 = 255;
        private static int msBackgroundColor2 = 255;
        
        private static bool msCtsAutoRotateFixApplied = false;

        public interface IProductDefinition
        {
            bool AllowDuplicateInputs { get; }
            string[] CalendarDayNamesFormatByMonth { get; }
            double CanvasHeight { get; }
            double CanvasWidth { get; }
            string CtsFileName { get; }
            string DefaultDestination { get; }
            string FactoryID { get; }
            string UIName { get; }
            int GetImageHoleClosestToLocation(double XLocation, double YLocation);
            double GetImageHoleCompositionHeight(int holeIndex);
            double GetImageHoleCompositionWidth(int holeIndex);
            string GetImageHoleNewSize(int holeIndex);
            double GetImageHoleRotation(int holeIndex);
            double GetImageHoleXLocation(int holeIndex);
            double GetImageHoleYLocation(int holeIndex);
            double GetTextHoleCompositionHeight(int holeIndex);
            double GetTextHoleCompositionWidth(int holeIndex);
            Velneto.RetailPlatform.Imaging.Common.CTS.MetaDatum[] GetTextHoleMetatData(int holeIndex);
            string GetTextHoleMetatDatumValue(int holeIndex, string key);
            string GetTextHoleName(int holeIndex);
            double GetTextHoleRotation(int holeIndex);
            double GetTextHoleXLocation(int holeIndex);
            double GetTextHoleYLocation(int holeIndex);
            bool HasImageHoleInformation { get; }
            bool HoleDimensionsReversed { get; }
            int ImageHoleCount { get; }
            int IndexOfLargestImageHole { get; }
            int InputCount { get; }
            bool IsABundle { get; }
            bool IsAPackage { get; }
            bool IsBorderable { get; }
            bool IsServicePrint { get; }
            bool IsWrapped { get; }
            double MainHoleHeight { get; }
            double MainHoleWidth { get; }
            int NumberOfCalendarMonths { get; }
            double PageHeight { get; }
            double PageWidth { get; }
            string PreviewCtsFileName { get; }
            int ProductFamily { get; }
            bool ProductPreviewWithHoleAllowed { get; }
            bool ProductRotateAllowed { get; }
            int Resolution { get; }
            int TextHoleCount { get; }
            List<string> PreProductInserters { get; }
            List<string> PostProductInserters { get; }
            bool UseTransparentConstantOpWhenInputIsNull { get; }
            int NumberOfQRCodes { get; }
            Imager.IQRCodeInfo GetQRCodeInfo(int index);
        }

        [Serializable]
        public class ProductDefinition : IProductDefinition
        {
            internal Imager.ProductDefinition m_productDefinition;

            public ProductDefinition(string productIdentifier) : this(productIdentifier, 0u)
            { }

            public ProductDefinition(string productIdentifier, uint slotNum)
            {
                m_productDefinition = Imager.GetDefinition(productIdentifier, slotNum);
            }
            public ProductDefinition(string productIdentifier, string ctsFileName)
            {
                m_productDefinition = new Imager.ProductDefinition(productIdentifier, ctsFileName);
            }

            /// <summary>
            /// Copy Constructor
            /// </summary>
            /// <param name="orig">Definition to copy</param>
            /// <returns></returns>
            public ProductDefinition(ProductDefinition orig)
            {
                m_productDefinition = new Imager.ProductDefinition(orig.m_productDefinition);
            }


            /// <summary>
            /// Copy Constructor with a differing CTS file
            /// </summary>
            /// <param name="orig">Definition to copy</param>
            /// <param name="ctsFileName">File name to Use</param>
            /// <returns></returns>
            public ProductDefinition(ProductDefinition orig, string ctsFileName)
            {
                m_productDefinition = new Imager.ProductDefinition(orig.m_productDefinition, ctsFileName);
            }

            public void ClearStoredResolutionsByDestinationForTDD()
            {
                m_productDefinition.ClearStoredResolutionsByDestinationForTDD();
            }

            public int ResolutionForDestination(string destinationTag)
            {
                return m_productDefinition.ResolutionForDestination(destinationTag);
            }

            public bool HasImageHoleInformation
            {
                get { return m_productDefinition.HasImageHoleInformation; }
            }

            public bool IsServicePrint
            {
                get { return m_productDefinition.IsServicePrint; }
            }

            public bool IsBorderable
            {
                get { return m_productDefinition.IsBorderable; }
            }

            public bool IsWrapped
            {
                get { return m_productDefinition.IsWrapped; }
            }

            public int InputCount
            {
                get { return m_productDefinition.InputCount; }
            }

            public int ImageHoleCount
            {
                get { return m_productDefinition.ImageHoleCount; }
            }

            public int TextHoleCount
            {
                get { return m_productDefinition.TextHoleCount; }
            }

            public string CtsFileName
            {
                get { return m_productDefinition.CtsFileName; }
            }

            public string PreviewCtsFileName
            {
                get { return m_productDefinition.PreviewCtsFileName; }
            }

            public string FactoryID
            {
                get { return m_productDefinition.FactoryID; }
            }

            public string UIName
            {
                get { return m_productDefinition.UIName; }
            }

            public string DefaultDestination
            {
                get { return m_productDefinition.DefaultDestination; } 
            }

            public double MainHoleWidth
            {
                get { return m_productDefinition.MainHoleWidth; }
            }

            public double MainHoleHeight
            {
                get { return m_productDefinition.MainHoleHeight; }
            }

            public double PageWidth
            {
                get { return m_productDefinition.PageWidth; }
            }

            public double PageHeight
            {
                get { return m_productDefinition.PageHeight; }
            }
            
            public bool ProductRotateAllowed
            {
                get { return m_productDefinition.ProductRotateAllowed; }
            }

            public bool ProductPreviewWithHoleAllowed
            {
                get { return m_productDefinition.ProductPreviewWithHoleAllowed; }
            }

            public bool HoleDimensionsReversed
            {
                get { return m_productDefinition.HoleDimensionsReversed; }
            }

            public bool AllowDuplicateInputs
            {
                get { return m_productDefinition.AllowDuplicateInputs; }
            }

            public int ProductFamily
            {
                get { return m_productDefinition.ProductFamily; }
            }

            public double CanvasWidth
            {
                get { return m_productDefinition.CanvasWidth; }
            }

            public double CanvasHeight
            {
                get { return m_productDefinition.CanvasHeight; }
            }

            public double GetImageHoleCompositionWidth(int holeIndex) { return m_productDefinition.GetImageHoleCompositionWidth(holeIndex); }
            public double GetImageHoleCompositionHeight(int holeIndex) { return m_productDefinition.GetImageHoleCompositionHeight(holeIndex); }
            public double GetImageHoleXLocation(int holeIndex) { return m_productDefinition.GetImageHoleXLocation(holeIndex); }
            public double GetImageHoleYLocation(int holeIndex) { return m_productDefinition.GetImageHoleYLocation(holeIndex); }
            public double GetImageHoleRotation(int holeIndex) { return m_productDefinition.GetImageHoleRotation(holeIndex); }
            public string GetImageHoleNewSize(int holeIndex) { return m_productDefinition.GetImageHoleNewSize(holeIndex); }
            public int IndexOfLargestImageHole {
                get { return m_productDefinition.IndexOfLargestImageHole; }
            }
            public int GetImageHoleClosestToLocation(double XLocation, double YLocation) { return m_productDefinition.GetImageHoleClosestToLocation(XLocation, YLocation); }

            public double GetTextHoleCompositionWidth(int holeIndex) { return m_productDefinition.GetTextHoleCompositionWidth(holeIndex); }
            public double GetTextHoleCompositionHeight(int holeIndex) { return m_productDefinition.GetTextHoleCompositionHeight(holeIndex); }
            public double GetTextHoleXLocation(int holeIndex) { return m_productDefinition.GetTextHoleXLocation(holeIndex); }
            public double GetTextHoleYLocation(int holeIndex) { return m_productDefinition.GetTextHoleYLocation(holeIndex); }
            public double GetTextHoleRotation(int holeIndex) { return m_productDefinition.GetTextHoleRotation(holeIndex); }
            public string GetTextHoleName(int holeIndex) { return m_productDefinition.GetTextHoleName(holeIndex); }

            /// <summary>
            /// Gets the MetaDatum[] for a given text hole.
            /// </summary>
            /// <param name="holeIndex"></param>
            /// <returns>MetaDatum[] for the given text hole, or null.</returns>
            public Velneto.RetailPlatform.Imaging.Common.CTS.MetaDatum[] GetTextHoleMetatData(int holeIndex) 
            {
                return m_productDefinition.GetTextHoleMetatData(holeIndex); 
            }
            /// <summary>
            /// Will return null or "" if cannot retrieve.
            /// </summary>
            /// <param name="holeIndex"></param>
            /// <param name="key"></param>
            /// <returns></returns>
            public string GetTextHoleMetatDatumValue(int holeIndex, string key)
            {
                return m_productDefinition.GetTextHoleMetatDatumValue(holeIndex, key);
            }

            /// <summary>
            /// Is this product a bundle of products?
            /// </summary>
            public bool IsABundle
            {
                get { return m_productDefinition.IsABundle; }
            }

            /// <summary>
            /// Is this product a package?
            /// </summary>
            public bool IsAPackage
            {
                get { return m_productDefinition.IsAPackage; }
            }

            public int Resolution
            {
                get { return m_productDefinition.Resolution; }
            }

            #region Calendar Specific

            /// <summary>
            /// Gets the number of calendar months if the product is a calendar
            /// </summary>
            public int NumberOfCalendarMonths
            {
                get { return m_productDefinition.NumberOfCalendarMonths; }
            }

            /// <summary>
            /// Gets the format string array for the week day names
            /// </summary>
            public string[] CalendarDayNamesFormatByMonth
            {
                get { return m_productDefinition.CalendarDayNamesFormatByMonth; }
            }

            #endregion 

            public List<string> PreProductInserters
            {
                get { return m_productDefinition.PreProductInserters; }
            }

            public List<string> PostProductInserters
            {
                get { return m_productDefinition.PostProductInserters; }
            }


            public bool UseTransparentConstantOpWhenInputIsNull
            {
                get { return m_productDefinition.UseTransparentConstantOpWhenInputIsNull; }
            }

            #region QRCODE

            /// <summary>
            /// Number of QR Codes that the Layout contains
            /// </summary>
            public int NumberOfQRCodes
            {
                get { return m_productDefinition.NumberOfQRCodes; }
            }

            public Imager.IQRCodeInfo GetQRCodeInfo(int index)
            {
                return m_productDefinition.GetQRCodeInfo(index);
            }

            #endregion 
        }

        


        /// <summary>
        /// Holds multi-destination (destinations have unique resolution requirements) specific values that
        /// control how the AdvisePrint will invoke the ResolutionWarning dialog.
        /// </summary>
        public class ResolutionWarningLimits
        {

            private static System.Collections.Hashtable mLimitData = new System.Collections.Hashtable();

            public class Entry : System.ICloneable
            {
                public double OutputResolution;
                public double MaxResampleFactor;

                public Entry(double outputResolution, double maxResampleFactor)
                {
                    OutputResolution = outputResolution;
                    MaxResampleFactor = maxResampleFactor;
                }

                public object Clone()
                {
                    return new Entry(OutputResolution, MaxResampleFactor);
                }
            }

            /// <summary>
            /// If the destination-specific section does not exist, this method will return the "default" section.
            /// Therefore, all calls to this method will succeed. If you call in with a valid destination name, but
            /// the attempt to look it up results in the retrieval of the "default" section, this information will be
            /// cached so future lookups will not need to go to the XMLConfigSet manager.
            /// </summary>
            /// <param name="destination">Destination identifier String representing (multi-) destination name</param>
            /// <returns>Entry instance - with value fields needed to set up this dialog.</returns>
            private static Entry GetEntry(string destination)
            {
                if (null == destination)
                    destination = "";

                // look for a stored entry for this destination
                Entry entry = mLimitData[destination] as Entry;

                // We found one, just return it
                if (null != entry)
                    return entry;

                // if even the "Default Values" aren't in the
                // config add it
                if (0 == destination.Length)
                {
                    
                    // If the "Default Values" aren't in the Config, add them

                    double outRes = Cfg.GetDouble("ResolutionWarning",
                                                  "StandardOutputResolution",
                                                  300.0d);
                    double maxSplit = Cfg.GetDouble("ResolutionWarning",
                                                    "MaxResampleFactor",
                                                    3.0d);
                    entry = new Entry(outRes, maxSplit);
                    mLimitData[destination] = entry;
                    return entry;
                }

                string strConfigSection = "ResolutionWarning\\DestinationSpecificOverrides\\" + destination;

                entry = GetEntry("").Clone() as Entry;

                // if a destination-specific section exists, use that...
                if (Cfg.KeyExists(strConfigSection))
                {
                    entry.OutputResolution = Cfg.GetDouble(strConfigSection,
                                                           "OutputResolution",
                                                           entry.OutputResolution);

                    entry.MaxResampleFactor = Cfg.GetDouble(strConfigSection,
                                                            "MaxResampleFactor",
                                                            entry.MaxResampleFactor);
                }

                //cache the resolution values for this destination so that we don't
                // have to keep looking in the Xml every time.
                mLimitData[destination] = entry;

                return entry;

            }

            public static double OutputResolution(string destination)
            {
                Entry entry = GetEntry(destination);
                return entry.OutputResolution;
            }
            public static double MaxResampleFactor(string destination)
            {
                Entry entry = GetEntry(destination);
                return entry.MaxResampleFactor;
            }

            /// <summary>
            /// Gets both limits for the destination in one lookup.
            /// </summary>
            /// <param name="destination"></param>
            /// <param name="outputResolution"></param>
            /// <param name="maxResampleFactor"></param>
            public static void GetLimits(string destination,
                                         out double outputResolution,
                                         out double maxResampleFactor)
            {
                Entry entry = GetEntry(destination);
                outputResolution = entry.OutputResolution;
                maxResampleFactor = entry.MaxResampleFactor;
            }
        }

        private static bool msDefaultCropForMultiUpUsesLargestHole = false;
        private static bool msGotMultiUpCropRule = false;

        internal static BusinessObjects.IBOFactory m_Factory = null;

        [Serializable]
        internal class ProductInput
        {
            public int Flags;

            private ObjRef<object> mInputObj = new ObjRef<object>();

            public ProductInput(object inputObj)
            {
                InputObj = inputObj;
            }

            public void Reset(object inputObj)
            {
                InputObj = inputObj;
                Flags = 0;
            }

            public object InputObj
            {
                get { return mInputObj.p; }
                set
                {
                    if (null == value)
                    {
                        throw new System.ArgumentNullException("InputObj", "ProductInfo.InputObj cannot be set to null");
                    }
                    mInputObj.p = value;
                }
            }

            public void OnSaving(IObjectStore store)
            {
                mInputObj.OnSaving(store);
            }

            public void OnSaved()
            {
                mInputObj.OnSaved();
            }

            public void OnLoaded(IObjectStore store)
            {
                mInputObj.OnLoaded(store);
            }

            public string StorageKey
            {
                get { return mInputObj.ObjId; }
            }
        }


        private class SuperSecretCtsComposeTransform : ProductCtsTransform
        {
            public SuperSecretCtsComposeTransform() : base(new ImxProductCtsLib.ImxProductCtsClass(), -1, new string[] { ColorSpaceNames.Srgb8 })
            {
                Pooled = false;
            }
        }

        /// <summary>
        /// This class sorts image hole edit helpers so the image hole edit helpers are in order of their precedence:
        /// zeros first, then ones, etc.  This is KEY to having the images composed in the correct order against one another.
        /// For example, background image hole edit helpers need to compose on top of graphics image hole edit helpers.
        /// </summary>
        public class EditHelperComparer : IComparer
        {
            public EditHelperComparer() { }

            public int Compare(object x, object y)
            {
                int xVal = 0;
                int yVal = 0;
                IImageEditHelper xHelper = x as IImageEditHelper;
                IImageEditHelper yHelper = y as IImageEditHelper;
                if (null != xHelper) { xVal = xHelper.Precedence; }
                if (null != yHelper) { yVal = yHelper.Precedence; }
                if (xVal < yVal) { return -1; }
                if (xVal > yVal) { return 1; }
                return 0;
            }
        }

        static EditHelperComparer msEditHelperComparer = new EditHelperComparer();

        private static object msValidChildCollLock = new object();
        private static HybridDictionary msBOFactoryIdCanHaveBackprintlinesMap = null;
        private static HybridDictionary msBOFactoryIdCanHaveTextlinesMap = null;
        private static HybridDictionary msBOFactoryIdCanHaveExternalFileRefsMap = null;
        private static HybridDictionary msBOFactoryIdCanHaveLogosMap = null;


        public long DBRecordId { get; set; }
        public DateTime LastModified { get; set; }
    }
}
