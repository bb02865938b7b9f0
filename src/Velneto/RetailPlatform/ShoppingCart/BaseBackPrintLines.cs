/*
 * Builds extra back-print text lines for each eligible product in a shopping cart from a list of
 * line types read once from configuration. The static constructor reads every enabled entry under
 * ShoppingCartConversion\BackPrintLines and sorts them by SortValue. A line's position in that
 * sorted list is also its slot index in the lines array. CreateLines fills the order-wide slots
 * once and the product-specific slots for each product through the virtual Create methods, then
 * appends the non-empty slots to that product's BackPrintLines. Each line uses the translated
 * format string if set, otherwise the configured default, otherwise the raw value.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.ShoppingCart
{
    public class BaseBackPrintLines : IBackPrintLines
    {
        /// <summary>
        /// Holds one configured line type and also serves as the comparer for sorting the static
        /// list; Compare ignores the instance it is called on, so any element can act as the
        /// comparer.
        /// </summary>
        private class BackLineDescription : IComparer
        {
            public string mLineName;
            public int mSortValue;
            public string mFormatStringXLationKey;
            public string mDefaultFormatString;
            /// <summary>
            /// Stays empty unless a translation key is configured and the text lookup returns
            /// non-null, so the Create methods can test Length without a null check.
            /// </summary>
            public string mXLatedFormatString = "";

            public BackLineDescription(
                string lineName,
                int sortValue,
                string formatStringXLationKey,
                string defaultFormatString)
            {
                // Lowercased so the lowercase case labels in the switch statements match however
                // the configuration key is cased, e.g. OrderNumber becomes ordernumber.
                mLineName = lineName.ToLower();
                mSortValue = sortValue;
                mFormatStringXLationKey = formatStringXLationKey;
                mDefaultFormatString = defaultFormatString;
                if (mFormatStringXLationKey != null && mFormatStringXLationKey.Length > 0)
                {
                    mXLatedFormatString = MediaSupport.Instance.GetTextString(mFormatStringXLationKey);
                    if (mXLatedFormatString == null)
                        mXLatedFormatString = "";
                }
            }

            /// <summary>
            /// Returns -1 only when x has the smaller SortValue and 1 otherwise, including for
            /// equal values, so entries that share a SortValue have no fixed relative order;
            /// objects of another type compare as 0.
            /// </summary>
            int IComparer.Compare(object x, object y)
            {
                BackLineDescription xlo = x as BackLineDescription;
                if (xlo == null)
                    return 0;

                BackLineDescription ylo = y as BackLineDescription;
                if (ylo == null)
                    return 0;

                if (xlo.mSortValue < ylo.mSortValue)
                    return (-1);

                return (1);
            }
            
        }

        /// <summary>
        /// Built once per application domain by the static constructor and shared by all instances;
        /// its order defines what each index i means in the lines array and in the Create methods.
        /// </summary>
        protected static ArrayList msLinesToCreate;
        protected LoggingHelper mEventLogger;

        protected LoggingHelper Log
        {
            get
            {
                if (mEventLogger == null)
                    mEventLogger = new LoggingHelper("BackPrintLineCreator");

                return mEventLogger;
            }
        }

        static BaseBackPrintLines()
        {
            msLinesToCreate = new ArrayList();
            // get names of those to create from CONFIG
            string[] lineNames = Config.Cfg.GetSubKeyNames("ShoppingCartConversion\\BackPrintLines");
            foreach (string lineName in lineNames)
            {
                string path = "ShoppingCartConversion\\BackPrintLines\\" + lineName + "\\Setup";
                // Entries without Enabled set to true, including those that lack the value, are
                // skipped; a missing SortValue becomes 0 and missing strings become empty.
                if (Config.Cfg.GetBool(path, "Enabled", false))
                {
                    msLinesToCreate.Add(new BackLineDescription(lineName,
                                                            Config.Cfg.GetInt(path, "SortValue", 0),
                                                            Config.Cfg.GetString(path, "FormatStringXLationKey", ""),
                                                            Config.Cfg.GetString(path, "DefaultFormatString", "")
                                                          ));
                }
            }
            // Now we've got them all in a unsorted list, so if more than 1 item, we'll sort them
            if (msLinesToCreate.Count > 1)
                msLinesToCreate.Sort((IComparer)(msLinesToCreate[0]));
        }

        public virtual void CreateLines(IShoppingCart sc)
        {
            // With no configured lines, every product keeps its BackPrintLines unchanged.
            if (msLinesToCreate.Count == 0)
                return;  //No data to parse

            // first, we'll need some structures to store all the lines we create and the products creating them
            
            // now, create the string array for the lines
            string[] lines = new string[msLinesToCreate.Count];

            // now we need to create them according to type (this type has the potential to append to some types
            // after initial creation (like order number) while others are supposed to replace existing lines 
            // (like we create line only for the first product in cart)

            // we'll iterate through all products in cart to create product independent lines once 
            // and product dependent lines for every product

            bool bCreateProductIndependentLines = true;

            // Only products with at least one copy and a factory that allows back-print lines take
            // part; a skipped product gets no lines and does not use up the one-time order-wide
            // step.
            for (int productInCartIndex = 0; productInCartIndex < sc.NumberOfProducts; productInCartIndex++)
            {
                IProductInfo pi = sc[productInCartIndex];
                if (pi.NumberOfCopies > 0)
                    if (ProductInfo.CanHaveBackPrintLineCollection(ProductDefinitions.ProductDefinitions.GetDefinition(pi.ProductTag).FactoryID))
                    {
                        // The first eligible product fills the order-wide slots. Each later
                        // product resets the product-specific slots instead, so a value such as
                        // the previous product's capture time is not carried over when its own
                        // first item has none; the order number slot keeps its value.
                        if (bCreateProductIndependentLines)
                        {
                            bCreateProductIndependentLines = false;
                            this.CreateProductIndependentLines(sc, lines);
                        }
                        else
                        {
                            // clear product dependent lines so we'll create them from new every time
                            ClearProductDependentLines(lines);
                        }

                        // create product dependent lines
                        CreateProductDependentLines(sc, pi, lines);

                        // and finally, copy all new lines to the BackPrint collection
                        ArrayList vs;
                        // New lines are appended after any existing BackPrintLines, not swapped
                        // in, and null or empty slots are dropped; e.g. slots ["Order 4711", null]
                        // on a product with one existing line give two lines.
                        if (pi.BackPrintLines != null)
                            vs = new ArrayList(pi.BackPrintLines);
                        else
                            vs = new ArrayList(lines.Length);

                        foreach (string newLine in lines)
                            if (newLine != null && newLine.Length > 0)
                                vs.Add(newLine);

                        pi.BackPrintLines = (string[])vs.ToArray(Type.GetType("System.String"));



                    }
            }
        }

        /// <summary>
        /// Resets every slot except the ordernumber ones, which CreateProductIndependentLines
        /// filled once for the whole cart.
        /// </summary>
        protected virtual void ClearProductDependentLines(string[] lines)
        {
            for (int i = 0; i < msLinesToCreate.Count; i++)
            {
                switch (((BackLineDescription)msLinesToCreate[i]).mLineName)
                {
                    case "ordernumber":
                        break;

                    default:
                        lines[i] = null;
                        break;
                }
            }
        }
        /// <summary>
        /// Only ordernumber is handled here; other names are left to the product-dependent pass,
        /// and a name neither pass knows never gets a value.
        /// </summary>
        protected virtual void CreateProductIndependentLines(IShoppingCart sc, string[] lines)
        {
            for (int i = 0; i < msLinesToCreate.Count; i++)
            {
                switch (((BackLineDescription)msLinesToCreate[i]).mLineName)
                {
                    case "ordernumber":
                        CreateLineForOrderNumber(sc, i, lines);
                        break;
                }
            }
        }
        protected virtual void CreateProductDependentLines(IShoppingCart sc, IProductInfo productInCart, string[] lines)
        {
            for (int i = 0; i < msLinesToCreate.Count; i++)
            {
                switch (((BackLineDescription)msLinesToCreate[i]).mLineName)
                {
                    case "firstimagecapturetime":
                        CreateFirstImageCaptureTime(sc, productInCart, i, lines);
                        break;

                    case "firstimagedimensions":
                        CreateFirstImageDimensions(sc, productInCart, i, lines);
                        break;
                }
            }
        }
        
        protected virtual void CreateLineForOrderNumber(IShoppingCart sc, int i, string[] lines)
        {
            try
            {
                // The attribute is cast to string, so a non-string value throws, and the catch
                // logs it and leaves the slot unchanged; with format "Order {0}" and value 4711
                // the line becomes "Order 4711".
                string orderNumber = (string)sc.GetAttribute("ordernumber"); // make it work for virtual shoppingcarts also
                if (orderNumber != null &&orderNumber.Length > 0)
                {
                    if (((BackLineDescription)msLinesToCreate[i]).mXLatedFormatString.Length > 0)
                        lines[i] = string.Format(((BackLineDescription)msLinesToCreate[i]).mXLatedFormatString, orderNumber);
                    else if (((BackLineDescription)msLinesToCreate[i]).mDefaultFormatString.Length > 0)
                        lines[i] = string.Format(((BackLineDescription)msLinesToCreate[i]).mDefaultFormatString, orderNumber);
                    else
                        lines[i] = orderNumber;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so one failing line does not stop the others or
                // the conversion; a FormatException from a malformed format string also ends up
                // here.
                Log.LogErr("Exception caught while creating \"ordernumber\" BackPrintLine . Conversion will continue anyway. : " + ex.ToString());
            }
        }
        protected virtual void CreateFirstImageCaptureTime(IShoppingCart sc, IProductInfo productInCart, int i, string[] lines)
        {
            try
            {
                // Index 0 is the product's first item; if it is not an IImageDataSupplier or has
                // no capture-time metadata, the slot stays null.
                if (productInCart[0] is IImageDataSupplier) // first image
                {
                    IImageDataSupplier img = (IImageDataSupplier)productInCart[0]; // first image

                    string captureTime = img.GetMetaData("DigitalProcess.ImageFileCreationDateTime");
                    if (captureTime != null && captureTime.Length > 0)
                    {
                        if (((BackLineDescription)msLinesToCreate[i]).mXLatedFormatString.Length > 0)
                            lines[i] = string.Format(((BackLineDescription)msLinesToCreate[i]).mXLatedFormatString, captureTime);
                        else if (((BackLineDescription)msLinesToCreate[i]).mDefaultFormatString.Length > 0)
                            lines[i] = string.Format(((BackLineDescription)msLinesToCreate[i]).mDefaultFormatString, captureTime);
                        else
                            lines[i] = captureTime;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught while creating \"firstimagecapturetime\" BackPrintLine . Conversion will continue anyway. : " + ex.ToString());
            }
        }

        protected virtual void CreateFirstImageDimensions(IShoppingCart sc, IProductInfo productInCart, int i, string[] lines)
        {
            try
            {
                if (productInCart[0] is IImageDataSupplier) // first image
                {
                    IImageDataSupplier img = (IImageDataSupplier)productInCart[0]; // first image
                    // Width and height are formatted as doubles with the current culture, so the
                    // default "{0},{1}" gives "1800,1200" for an 1800 by 1200 image; fractional
                    // sizes may use a comma as decimal separator in some cultures.
                    double w = img.Width;
                    double h = img.Height;
                    if (((BackLineDescription)msLinesToCreate[i]).mXLatedFormatString.Length > 0)
                        lines[i] = string.Format(((BackLineDescription)msLinesToCreate[i]).mXLatedFormatString, w, h);
                    else if (((BackLineDescription)msLinesToCreate[i]).mDefaultFormatString.Length > 0)
                        lines[i] = string.Format(((BackLineDescription)msLinesToCreate[i]).mDefaultFormatString, w, h);
                    else
                        lines[i] = string.Format("{0},{1}", w, h);
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught while creating \"firstimagedimensions\" BackPrintLine . Conversion will continue anyway. : " + ex.ToString());
            }
        }


    }
}
