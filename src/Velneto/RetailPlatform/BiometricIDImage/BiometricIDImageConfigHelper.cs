/*
 * Reads the Biometric ID image settings through Cfg and turns them into the objects the ID-photo
 * code works with: analysis parameters, a document specification with its face quality graders, a
 * product specification, the documents available per country, and an image object created from a
 * type name. Each member reads the settings again on every call, and nothing is cached. Keys are
 * built by joining names with backslashes under BiometricIDImage\Documents\country\document.
 * Comma-separated settings go through SplitList, and numbers go through GetDouble, which yields
 * null rather than zero when a value is missing or does not parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// The Biometric ID image settings (set BiometricIDImage): Class, the IBiometricIDImage type made for an ID photo;
    /// ProductDestination; FaceGraderFailureReportOrder (grader names, comma separated); AnalysisParams (the analysis
    /// parameters, each defaulting as AnalysisParams does); Documents\country\document, one key per Biometric ID document
    /// with IdPhotoWidth, IdPhotoHeight, AgeBrackets (comma separated), the product's identifiers, destination and spec
    /// files, Graders\name (Description, Identifier; a sub key per range: Grade, MinValue, MinValueIsInclusive, MaxValue,
    /// MaxValueIsInclusive), and per age bracket a sub key of that name whose Graders add to or replace the document's.
    /// </summary>
    public static class BiometricIDImageConfigHelper
    {
        private const string _CFG_ROOT = "BiometricIDImage";
        /// <summary>
        /// Country keys sit directly under this path. GetAvailableDocumentTypes takes each sub key
        /// name as a country code and each of that key's sub keys as a document type.
        /// </summary>
        private const string _CFG_DOCUMENTS = _CFG_ROOT + @"\Documents";
        private const string _CFG_ANALYSIS = _CFG_ROOT + @"\AnalysisParams";
        private static readonly LoggingHelper _log = new LoggingHelper("BiometricIDImageConfigHelper");

        public static string ProductDestination
        {
            get { return Cfg.GetString(_CFG_ROOT, "ProductDestination"); }
        }

        public static string[] FaceGraderFailureReportOrder
        {
            // With the empty default, an unset setting gives an empty array, not null.
            get { return SplitList(Cfg.GetString(_CFG_ROOT, "FaceGraderFailureReportOrder", string.Empty)); }
        }

        public static IBiometricIDImage CreateBiometricIDImage()
        {
            string className = Cfg.GetString(_CFG_ROOT, "Class");
            // Type.GetType returns null for a name it cannot resolve. An empty or unknown class
            // name therefore ends in the logged error and a null result.
            Type type = string.IsNullOrEmpty(className) ? null : Type.GetType(className);
            if (null == type)
            {
                _log.LogErr("CreateBiometricIDImage - no Biometric ID image type '{0}' (setting {1} Class).", className, _CFG_ROOT);
                return null;
            }
            // The configured type needs a public parameterless constructor, and the cast throws
            // InvalidCastException if the type does not implement IBiometricIDImage.
            return (IBiometricIDImage)Activator.CreateInstance(type);
        }

        public static AnalysisParams GetAnalysisSettings()
        {
            // Each value falls back to what a fresh AnalysisParams already holds, so an absent
            // setting keeps the class default instead of becoming zero.
            AnalysisParams p = new AnalysisParams();
            p.MinInterocularPixelDistance = Cfg.GetInt(_CFG_ANALYSIS, "MinInterocularPixelDistance", p.MinInterocularPixelDistance);
            p.AnalysisImageSizeMaxDimInPixels = Cfg.GetInt(_CFG_ANALYSIS, "AnalysisImageSizeMaxDimInPixels", p.AnalysisImageSizeMaxDimInPixels);
            p.OnRampEnhanceModeOverride = Cfg.GetString(_CFG_ANALYSIS, "OnRampEnhanceModeOverride", p.OnRampEnhanceModeOverride);
            p.UseASMForPoseEstimation = Cfg.GetBool(_CFG_ANALYSIS, "UseASMForPoseEstimation", p.UseASMForPoseEstimation);
            p.ASMSearchParameterFile = Cfg.GetString(_CFG_ANALYSIS, "ASMSearchParameterFile", p.ASMSearchParameterFile);
            p.ASMModelFile = Cfg.GetString(_CFG_ANALYSIS, "ASMModelFile", p.ASMModelFile);
            p.OmronFaceDetectionThreshold = Cfg.GetInt(_CFG_ANALYSIS, "OmronFaceDetectionThreshold", p.OmronFaceDetectionThreshold);
            p.OmronMinFaceSize = Cfg.GetInt(_CFG_ANALYSIS, "OmronMinFaceSize", p.OmronMinFaceSize);
            p.OmronMaxFaceSize = Cfg.GetInt(_CFG_ANALYSIS, "OmronMaxFaceSize", p.OmronMaxFaceSize);
            return p;
        }

        /// <summary>
        /// The document's specification for the age bracket (its index in the document's AgeBrackets; -1: the document's
        /// generic specification), or null with the error that says what the settings lack.
        /// </summary>
        public static BiometricIDDocumentSpec GetDocumentSpec(string countryCode, string documentType, int ageBracketIndex, out BiometricIDErrorType error)
        {
            string countryKey = _CFG_DOCUMENTS + @"\" + countryCode;
            string documentKey = countryKey + @"\" + documentType;
            // The checks run in the order country, document, age bracket, then photo layout, and
            // the first failure decides the error. For example, a known country with an unknown
            // document returns InvalidDocumentType.
            if (string.IsNullOrEmpty(countryCode) || !Cfg.KeyExists(countryKey))
            {
                error = BiometricIDErrorType.InvalidCountryCode;
                return null;
            }
            if (string.IsNullOrEmpty(documentType) || !Cfg.KeyExists(documentKey))
            {
                error = BiometricIDErrorType.InvalidDocumentType;
                return null;
            }
            string[] ageBrackets = SplitList(Cfg.GetString(documentKey, "AgeBrackets", string.Empty));
            // With AgeBrackets "child,adult", the indices -1, 0 and 1 pass, while 2 or -2 return
            // InvalidAgeBracket. A document with no brackets accepts only -1.
            if (ageBracketIndex < -1 || ageBracketIndex >= ageBrackets.Length)
            {
                error = BiometricIDErrorType.InvalidAgeBracket;
                return null;
            }

            BiometricIDDocumentSpec spec = new BiometricIDDocumentSpec();
            spec.CountryCode = countryCode;
            spec.DocumentType = documentType;
            spec.PhotoLayout = new IdPhotoLayout();
            spec.PhotoLayout.IdPhotoWidth = GetDouble(documentKey, "IdPhotoWidth");
            spec.PhotoLayout.IdPhotoHeight = GetDouble(documentKey, "IdPhotoHeight");
            // Both sizes must parse as numbers. A missing or non-numeric width or height rejects
            // the document even after every earlier check has passed.
            if (null == spec.PhotoLayout.IdPhotoWidth || null == spec.PhotoLayout.IdPhotoHeight)
            {
                error = BiometricIDErrorType.InvalidPhotoIDLayout;
                return null;
            }

            // The document's own graders are added first, so the bracket's graders reach AddGrader
            // after them.
            AddGraders(spec, documentKey + @"\Graders");
            if (ageBracketIndex >= 0)
            {
                // The sub key is formed from the bracket's name, not its index: index 1 of
                // "child,adult" reads Documents\country\document\adult\Graders.
                AddGraders(spec, documentKey + @"\" + ageBrackets[ageBracketIndex] + @"\Graders");
            }
            error = BiometricIDErrorType.NoError;
            return spec;
        }

        public static ProductSpec GetProductSpec(string countryCode, string documentType)
        {
            // Unlike GetDocumentSpec, this method does not reject empty codes first; the
            // key-exists check alone decides, and a null result carries no reason.
            string documentKey = _CFG_DOCUMENTS + @"\" + countryCode + @"\" + documentType;
            if (!Cfg.KeyExists(documentKey))
            {
                return null;
            }
            ProductSpec spec = new ProductSpec();
            spec.ProductBundleIdentifier = Cfg.GetString(documentKey, "ProductBundleIdentifier");
            spec.AdditionalSheetProductIdentifier = Cfg.GetString(documentKey, "AdditionalSheetProductIdentifier");
            // A document without its own ProductDestination takes the BiometricIDImage-wide one.
            spec.ProductDestination = Cfg.GetString(documentKey, "ProductDestination", ProductDestination);
            spec.ProdSpecFilename = Cfg.GetString(documentKey, "ProdSpecFilename");
            spec.CertificateSpecFilename = Cfg.GetString(documentKey, "CertificateSpecFilename");
            return spec;
        }

        /// <summary>
        /// The documents of each country (by country code), their names and age brackets in the given language.
        /// </summary>
        public static Dictionary<string, List<BiometricIDDocumentType>> GetAvailableDocumentTypes(string language)
        {
            Dictionary<string, List<BiometricIDDocumentType>> documents = new Dictionary<string, List<BiometricIDDocumentType>>();
            // When GetSubKeyNames returns null, an empty array takes its place, so the loop simply
            // produces an empty dictionary.
            foreach (string countryCode in Cfg.GetSubKeyNames(_CFG_DOCUMENTS) ?? new string[0])
            {
                List<BiometricIDDocumentType> list = new List<BiometricIDDocumentType>();
                foreach (string documentType in Cfg.GetSubKeyNames(_CFG_DOCUMENTS + @"\" + countryCode) ?? new string[0])
                {
                    BiometricIDDocumentType document = new BiometricIDDocumentType();
                    document.CountryCode = countryCode;
                    document.DocumentType = documentType;
                    string documentKey = _CFG_DOCUMENTS + @"\" + countryCode + @"\" + documentType;
                    // The raw setting strings are shown, not the parsed numbers: width 35 and
                    // height 45 give "35 x 45 mm", and unset values leave blanks around the "x".
                    document.DisplayPhotoSize = string.Format("{0} x {1} mm", Cfg.GetString(documentKey, "IdPhotoWidth", string.Empty), Cfg.GetString(documentKey, "IdPhotoHeight", string.Empty));
                    foreach (string ageBracket in SplitList(Cfg.GetString(_CFG_DOCUMENTS + @"\" + countryCode + @"\" + documentType, "AgeBrackets", string.Empty)))
                    {
                        document.AddAgeBracket(ageBracket);
                    }
                    // The list receives what Clone(language) returns, not the document object
                    // built above.
                    list.Add(document.Clone(language));
                }
                documents[countryCode] = list;
            }
            return documents;
        }

        private static void AddGraders(BiometricIDDocumentSpec spec, string gradersKey)
        {
            foreach (string name in Cfg.GetSubKeyNames(gradersKey) ?? new string[0])
            {
                string graderKey = gradersKey + @"\" + name;
                FaceQualityGrader grader = new FaceQualityGrader();
                grader.Name = name;
                grader.Description = Cfg.GetString(graderKey, "Description", string.Empty);
                // An absent Identifier gives 0.
                grader.Identifier = Cfg.GetInt(graderKey, "Identifier", 0);
                List<FaceQualityGradeRange> ranges = new List<FaceQualityGradeRange>();
                // Every sub key of a grader is taken as a range, whatever its name.
                foreach (string rangeName in Cfg.GetSubKeyNames(graderKey) ?? new string[0])
                {
                    string rangeKey = graderKey + @"\" + rangeName;
                    FaceQualityGradeRange range = new FaceQualityGradeRange();
                    // Grade is parsed case-insensitively and defaults to "Failed". A name that is
                    // not in FaceQualityGradeType makes Enum.Parse throw; nothing here catches it,
                    // so the exception leaves GetDocumentSpec.
                    range.FaceQualityGradeType = (FaceQualityGradeType)Enum.Parse(typeof(FaceQualityGradeType), Cfg.GetString(rangeKey, "Grade", "Failed"), true);
                    // An unset or unparsable bound stays null, and both ends default to inclusive.
                    range.MinValue = GetDouble(rangeKey, "MinValue");
                    range.MinValueIsInclusive = Cfg.GetBool(rangeKey, "MinValueIsInclusive", true);
                    range.MaxValue = GetDouble(rangeKey, "MaxValue");
                    range.MaxValueIsInclusive = Cfg.GetBool(rangeKey, "MaxValueIsInclusive", true);
                    ranges.Add(range);
                }
                grader.Ranges = ranges.ToArray();
                spec.AddGrader(grader);
            }
        }

        private static double? GetDouble(string key, string valueName)
        {
            double value;
            string text = Cfg.GetString(key, valueName);
            // Parsing uses the invariant culture with NumberStyles.Float, so "35.5" gives 35.5 on
            // any machine locale, while "35,5" fails and yields null.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : (double?)null;
        }

        private static string[] SplitList(string list)
        {
            // The list is split on commas, each item is trimmed and empty items are dropped: " a,
            // ,b" becomes {"a", "b"}, and an empty string gives an empty array.
            return list.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToArray();
        }
    }
}
