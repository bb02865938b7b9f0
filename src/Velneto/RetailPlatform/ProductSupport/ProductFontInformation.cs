/*
 * Decides whether a product row should be flagged for a display language because its CTS layout
 * file uses fonts that configuration marks as not supporting that language.
 * ProductUsesUnsupportedFonts filters by the row's Language and ProductUsage, then
 * CTSFileSupportsLanguage parses the file, collects its font names and checks each with
 * FontSupportsLanguage, which reads a per-font Rule attribute under the ProductFontInformation
 * configuration keys. Doubtful cases such as a missing file, a missing font key, or a parse or
 * config error resolve to the font or file counting as supported, so the product is not flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;

using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.Linq;

namespace Velneto.RetailPlatform.ProductSupport
{
    /// <summary>
    /// Utility class to determine if a Product uses a CTSFile that references and/or specifies unsupported fonts
    /// </summary>
    public static class ProductFontInformation
    {
        private const string ConfigSet = @"ProductFontInformation\";
        /// <summary>
        /// Lists the ProductUsage values eligible for the check; see
        /// ShouldCheckProductForLanguageCompatibility.
        /// </summary>
        private const string ProductUsageConfigKey = @"ProductFontInformation\FontCheckCriteria\ProductUsage";
        /// <summary>
        /// Each font has a key under this prefix named after the font, carrying a Rule attribute
        /// and, for some rules, language values.
        /// </summary>
        private const string BaseFontKey = @"ProductFontInformation\FontLanguageSupport\";
        private const string RuleKeyAttribute = "Rule";

        private static LoggingHelper _log = new LoggingHelper("ProductFontInformation");

        /// <summary>
        /// Given a Product row, determine if the product uses a CTSFile whose fonts
        /// are not compatible with the display (Gui) language supplied.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="guiLanguage"></param>
        /// <returns></returns>
        public static bool ProductUsesUnsupportedFonts(IRow r, string guiLanguage)
        {
            // Returns true only when the product is marked for all languages, its usage is
            // eligible and some font in its spec file does not support guiLanguage; an empty
            // guiLanguage or any exception yields false.
            bool retVal = false;
            try
            {
                if (!string.IsNullOrEmpty(guiLanguage))
                {
                    string language = (string)r["Language"]; // product "Language" will indicates product language compatibility
                    // Products tied to a specific language are not checked; the comparison with
                    // 'all' ignores case.
                    if (language != null && language.ToLower() == "all" && ShouldCheckProductForLanguageCompatibility(r))
                    {
                        string ctsFileName = (string)r["SpecFileName"];
                        if (!CTSFileSupportsLanguage(ctsFileName, guiLanguage))
                            retVal = true;
                    }
                }
            }
            catch (Exception exp)
            {
                _log.LogErr("ProductUsesUnsupportedFonts() exception: " + exp.ToString());
            }
            return retVal;
        }


        /// <summary>
        /// If this function returns false the CTSFile references at least one Font that does not support the Gui language.
        /// </summary>
        /// <param name="specFileName"></param>
        /// <param name="guiLanguage"></param>
        /// <returns></returns>
        private static bool CTSFileSupportsLanguage(string specFileName, string guiLanguage)
        {
            // An empty file name, a missing file or a failure reading it all leave the result
            // true.
            bool retVal = true;
            if (!string.IsNullOrEmpty(specFileName))
            {
                string ctsFile = PathAccessor.Qualify(specFileName);
                if (System.IO.File.Exists(ctsFile))
                {
                    try
                    {
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // DTDs inside the file are parsed, but with the resolver set to null
                        // nothing external is loaded.
                        settings.DtdProcessing = DtdProcessing.Parse;
                        settings.XmlResolver = null;
                        XDocument doc;
                        using (XmlReader reader = XmlReader.Create(ctsFile, settings))
                        {
                            doc = XDocument.Load(reader);
                        }
                        // get the distinct font names referenced by the CTSFile. Note that we look for any
                        // attributes ending with "Font" and not including "ReplacementFont"
                        IEnumerable<string> fonts = doc.Root.Descendants(XName.Get("Text")).Select(el => el.Attribute(XName.Get("Font")).Value).
                            Union(doc.Root.Descendants(XName.Get("MetaDatum")).Where(el =>
                            {
                                // A MetaDatum's Datum counts as a font name when its Label ends
                                // with Font but not ReplacementFont (TitleFont counts,
                                // TitleReplacementFont does not); Font attributes of all Text
                                // elements are added, and Union and Distinct leave each name once.
                                // A Text or MetaDatum missing the attribute read here throws, and
                                // the catch below then treats the file as supported.
                                string label = el.Attribute(XName.Get("Label")).Value;
                                return (label.EndsWith("Font") && !label.EndsWith("ReplacementFont")) || label.EndsWith("FontDefault");
                            }).Select(el => el.Attribute(XName.Get("Datum")).Value)).Distinct();
                        // Stops at the first font that does not support the language; empty font
                        // names are skipped.
                        foreach (string font in fonts)
                        {
                            if (!string.IsNullOrEmpty(font))
                            {
                                if (!FontSupportsLanguage(font, guiLanguage))
                                {
                                    retVal = false;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        _log.LogErr("CTSFileSupportsLanguage() exception (assuming language is supported): " + exp.ToString());
                    }
                }
                else
                {
                    _log.LogWarn("The CTSFile " + ctsFile + " specified for a product does not exist.");
                }
            }
            return retVal;
        }

        /// <summary>
        /// A font without a config key counts as supporting the language. Otherwise the Rule
        /// attribute decides, ignoring case: supportsall gives true, onlysupports requires
        /// guiLanguage among the key's values, doesnotsupport requires it absent, and sameas:Other
        /// defers to Other's rule. An unknown or missing Rule throws, and CTSFileSupportsLanguage
        /// catches it, treating the whole file as supported.
        /// </summary>
        private static bool FontSupportsLanguage(string fontname, string guiLanguage)
        {
            bool retVal = true;
            if (!string.IsNullOrEmpty(fontname))
            {
                string key = BaseFontKey + fontname;
                if (Cfg.KeyExists(key))
                {
                    string attributeValue;
                    if (Cfg.CfgMgr.GetKeyAttributeValue(key, RuleKeyAttribute, out attributeValue))
                    {
                        switch (attributeValue.ToLower())
                        {
                            case "supportsall":
                                retVal = true;
                                break;
                            case "onlysupports":
                                retVal = Cfg.ValueExists(key, guiLanguage);
                                break;
                            case "doesnotsupport":
                                retVal = !Cfg.ValueExists(key, guiLanguage);
                                break;
                            default:
                                if (attributeValue.ToLower().StartsWith("sameas:"))
                                {
                                    // The prefix is matched ignoring case, but the target font
                                    // name keeps its case from the config value, e.g. sameAs:Arial
                                    // yields Arial.
                                    string sameAsFont = attributeValue.Substring("sameas:".Length);
                                    retVal = FontSupportsLanguage(sameAsFont, guiLanguage);
                                }
                                else
                                {
                                    throw new Exception("Config key " + key + " has an unknown Rule attribute value: [" + attributeValue + "]");
                                }
                                break;
                        }
                    }
                    else
                    {
                        throw new Exception("The key is missing 'Rule' attribute: " + key);
                    }
                }
                else
                {
                    _log.LogWarn("Key is missing: " + key + "; assuming font supports " + guiLanguage);
                }
            }

            return retVal;
        }


        /// <summary>
        /// Rows with no ProductUsage are always checked; otherwise the usage must be listed as a
        /// value under ProductUsageConfigKey.
        /// </summary>
        private static bool ShouldCheckProductForLanguageCompatibility(IRow r)
        {
            bool retVal = true;
            string productUsage = (string)r["ProductUsage"];
            if (!string.IsNullOrEmpty(productUsage))
            {
                // Config for product usage names that can be checked for font/language compatibility.
                retVal = Cfg.ValueExists(ProductUsageConfigKey, productUsage);
            }
            return retVal;
        }
    }
}
