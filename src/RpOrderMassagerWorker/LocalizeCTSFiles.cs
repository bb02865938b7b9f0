/*
 * Rewrites the visible text of the CTS spec files that belong to an order's products so the text
 * shows a chosen language. Setting Language resolves a language name to a locale tag through three
 * chained configuration lookups and caches the result. DoWork finds the products the order
 * fulfills and keeps those whose identifier is configured and whose attributes match that
 * identifier's filter. For each one it reads the spec file, swaps in translated text with
 * LocalizeText, and writes the file back to the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Config;

namespace RpOrderMassagerWorker
{
    public partial class LocalizeCTSFiles : IMassageOrders, IRequireLanguage
    {
        #region Private members
        private ILoggingHelper Logger;
        private IProductFinder ProductFinder;

        /// <summary>
        /// DoWork checks this at its start; while it is false, DoWork throws before touching any
        /// product.
        /// </summary>
        private bool mTaskConfigurationValid;

        /// <summary>
        /// Maps each language name to its locale tag. The Language setter adds an entry only after
        /// all its lookups succeed, so a repeated name skips the configuration reads.
        /// </summary>
        private Dictionary<string, string> mPreviousLanguages;

        /// <summary>
        /// LocalizeText falls back to this language when a text has no entry for the current one.
        /// </summary>
        private string mDefaultLanguage;
        private string mDefaultLCNTag;

        private string mLCNTag;
        private string mLanguage;

        /// <summary>
        /// Runs parallel to mProductAttributeFilters. The position of a product's ordered
        /// identifier in this array selects the attribute filter at the same position, so both
        /// arrays must share order and length.
        /// </summary>
        private string[] mProductIdentifiers;
        private string mProductFilter;

        private string[] mProductAttributeFilters;

        #endregion Private members

        #region Constructor
        public LocalizeCTSFiles(Velneto.RetailPlatform.Logging.ILoggingHelper logger)
        {
            // Logger and the cache must be assigned before the Language setter runs below, because
            // the setter logs warnings and reads mPreviousLanguages.
            Logger = logger;
            ProductFinder = new ProductFinder();

            mPreviousLanguages = new Dictionary<string, string>();

            mDefaultLanguage = "English - US";
            mDefaultLCNTag = "en-US";

            // This goes through the setter, so the locale tag comes from configuration. If the
            // lookups fail, only a warning is logged and mLanguage stays null.
            Language = mDefaultLanguage;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Walks every canvas and layer of the file. For each text item that carries metadata, it
        /// replaces TheText with the value stored under "SuggestedText." plus the current locale
        /// tag. Text items without metadata keep their text. Throws on a null file, and when
        /// neither the current nor the default language is present.
        /// </summary>
        private void LocalizeText(CTSFile file)
        {
            if (file == null)
            {
                throw new Exception("Error: LocalizeCTS.LocalizeText(file) was called with paramter file = null");
            }

            // With mLCNTag "fr-FR" and the default "en-US", the tags compared are
            // "SuggestedText.fr-FR" and "SuggestedText.en-US".
            string lcnTag = "SuggestedText." + mLCNTag, defaultLanguageLcnTag = "SuggestedText." + mDefaultLCNTag;

            foreach (Canvas c in file.Canvas)
            {
                if (c.Layer != null)
                {
                    foreach (Layer l in c.Layer)
                    {
                        if (l != null)
                        {
                            object item = l.Item;
                            Velneto.RetailPlatform.Imaging.Common.CTS.Text lText = item as Velneto.RetailPlatform.Imaging.Common.CTS.Text;

                            if (lText != null)
                            {
                                MetaDatum[] metaData = lText.MetaDatum;

                                if (metaData != null && metaData.Length != 0)
                                {
                                    bool found = false;
                                    string dataForFound = null;

                                    foreach (MetaDatum metaDatum in metaData)
                                    {
                                        // The default-language value is remembered during the scan
                                        // so it can serve as the fallback if the loop ends without
                                        // a match.
                                        if (metaDatum.Tag == defaultLanguageLcnTag)
                                        {
                                            dataForFound = metaDatum.Datum;
                                        }

                                        if (metaDatum.Tag == lcnTag)
                                        {
                                            found = true;

                                            lText.TheText = metaDatum.Datum;
                                            // The first matching entry wins, and any later entry
                                            // with the same tag is ignored.
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        Logger.LogWarn("Warning: Could not find an existing translation for language \"{0}\", defaulting to \"{1}\"", mLanguage, mDefaultLanguage);

                                        // With no entry for either language, this exception ends
                                        // the whole DoWork call. Files already written for earlier
                                        // products stay changed.
                                        if (dataForFound == null)
                                        {
                                            throw new Exception("Error: LocalizeCTS.LocalizeCTS - Could not find translation for \"" + mDefaultLanguage + "\" so no translation will be done");
                                        }

                                        lText.TheText = dataForFound;

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Reports whether configuration has been loaded; DoWork requires this to be true.
        /// </summary>
        public bool TaskConfiguration
        {
            get
            {
                return mTaskConfigurationValid;
            }
        }

        public string DefaultLanguage
        {
            get
            {
                return mDefaultLanguage;
            }
        }

        public string DefaultLanguageTag
        {
            get
            {
                return mDefaultLCNTag;
            }
        }

        public string LanguageTag
        {
            get
            {
                return mLCNTag;
            }
        }

        /// <summary>
        /// The setter derives LanguageTag together with the name.
        /// </summary>
        public string Language
        {
            get
            {
                return mLanguage;
            }
            set
            {
                // Null and empty names throw, whereas an unknown name only logs a warning.
                if (value == null || value == "")
                {
                    throw new System.ArgumentNullException("LocalizeCTSFiles.Language: Language cannot be set to null");
                }

                // A cached name reuses its tag without reading configuration.
                if (mPreviousLanguages.ContainsKey(value))
                {
                    mLanguage = value;
                    mLCNTag = mPreviousLanguages[mLanguage];
                    return;
                }

                // The name maps to a list key, the key maps to an enum value, and the enum maps to
                // the locale tag. Any step that returns null or empty logs a warning and returns
                // without changing mLanguage.
                string langEnums = Cfg.GetString(@"LanguageList\LanguageLookup", value);

                if (langEnums == null || langEnums == "")
                {
                    Logger.LogWarn("Language: Warning the given language \"{0}\" has no valid language installed", value);
                    return;
                }

                String langEnum = Cfg.GetString(@"LanguageList\LangEnumLookupFromLanguageList\" + langEnums, "Enum");
                if (langEnum == null || langEnum == "")
                {
                    Logger.LogWarn("Language: Warning the given language \"{0}\" has no valid enum installed", value);
                    return;
                }

                mLCNTag = Cfg.GetString(@"LanguageList\LCNLookupFromEnum\" + langEnum, "LCN");
                if (mLCNTag == null || mLCNTag == "")
                {
                    Logger.LogWarn("Language: Warning the given language '{0}' has no valid LCN installed", value);
                    return;
                }

                // Only a fully resolved name is stored and cached, so the cache holds no name
                // without a tag.
                mLanguage = value;
                mPreviousLanguages.Add(mLanguage, mLCNTag);
            }
        }

        /// <summary>
        /// Localizes the spec file of each product that the order fulfills through the configured
        /// filter and that matches its attribute filter. Products with no attribute collection or
        /// no matching attribute are skipped. Any error throws and stops the remaining products.
        /// </summary>
        public void DoWork(int orderId)
        {
            Logger.LogInfo("Entering LocalizeCTS.DoWork({0})", orderId);

            if (!mTaskConfigurationValid)
            {
                throw new Exception("Error: LocalizeCTS.DoWork(" + orderId +") has not loaded configuration first");
            }

            // Missing identifiers or a missing filter means nothing is set up, so the method logs
            // and returns instead of failing.
            if (mProductIdentifiers == null || mProductIdentifiers.Length == 0
                || mProductFilter == null || mProductFilter == "")
            {
                Logger.LogWarn("No products are setup to be Localized.");
                Logger.LogInfo("Exiting LocalizeCTS.DoWork({0})", orderId);
                return;
            }

            IProductCollection productsCollection = ProductFinder.FindProductsIFulfill(orderId, mProductFilter);

            if (productsCollection == null)
            {
                Logger.LogInfo("No products to Localize.");
                Logger.LogInfo("Exiting LocalizeCTS.DoWork({0})", orderId);
                return;
            }

            IRow[] prodlist = productsCollection.FindRows();

            if (prodlist == null || prodlist.Length == 0)
            {
                Logger.LogInfo("No products to Localize.");
                Logger.LogInfo("Exiting LocalizeCTS.DoWork({0})", orderId);
                return;
            }

            foreach (IRow row in prodlist)
            {
                IProduct product = (IProduct)row;

                // Compares the product's ordered identifier with the configured list by exact,
                // case-sensitive string equality.
                int index = Array.FindIndex(mProductIdentifiers, x => x == (string)product["orderedproductidentifier"]);

                // A product that the filter returns but the list lacks throws, which stops the
                // rest of the order.
                if (index == -1)
                {
                    throw new Exception("Eror: LocalizeCTSFiles.DoWork(" + orderId + ") has encountered an unknown error for product " + product.Id + ".");
                }

                IRowCollection attributesCollection = product.GetChild("ProductAttributeCollection") as IRowCollection;

                if (attributesCollection != null)
                {
                    // The filter paired with this identifier decides whether the product is
                    // localized; one matching attribute row is enough.
                    IRow[] attributes = attributesCollection.FindRows(mProductAttributeFilters[index]);

                    if (attributes.Count() != 0)
                    {
                        if (attributes.Count() > 1)
                        {
                            Logger.LogWarn("Warning product {0} has more than 1 attribute with name 'PartType'", product.Id);
                        }

                        // Null and empty names are checked separately so the message shows which
                        // case occurred.
                        object specFileObj = product["SpecFileName"];

                        if( specFileObj == null)
                        {
                            throw new Exception("SpecFileName is null for Product " + product.Id + " in Order " + orderId);
                        }

                        string specFile = (string)specFileObj;

                        if (specFile == null || specFile == "")
                        {
                            throw new Exception("SpecFileName is invalid for Product " + product.Id + " in Order " + orderId);
                        }

                        // The qualified path is used for both reading and writing, so the file is
                        // replaced in place.
                        specFile = PathAccessor.Qualify(specFile);

                        CTSFile file = CTSFile.ReadFile(specFile);

                        if (file == null)
                        {
                            throw new Exception("Error: LocalizeCTS(" + orderId + ") Could not load \"" + specFile + "\" to localize text for Product " + product.Id + ".");
                        }

                        LocalizeText(file);

                        CTSFile.WriteFile(file, specFile);
                    }
                }
            }

            Logger.LogInfo("Exiting LocalizeCTS.DoWork({0})", orderId);
        }

        #endregion Public methods
    
        #region Public Properties

        public string[] ProductIdentifiers
        {
            get
            {
                return mProductIdentifiers;
            }
        }

        #endregion Public Properties
    }
}
