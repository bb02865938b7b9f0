/*
 * Exposes the lab's configurable print-ordering options as typed properties, each reading and
 * writing one named value through the Cfg accessor with a compile-time default passed alongside
 * it. Values are split across two sections: enable switches under labSettingsKey and the values
 * they govern under labSettingsValuesKey. Read-only range and length properties come from
 * per-setting subsections of LabSettings, for the configuration screen to apply. The size and
 * head-size lists and the service-level lists enumerate subkeys and return them sorted by a stored
 * order rather than alphabetically. A lazily created shared instance is available through
 * Instance, but the public constructor also allows separate instances.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Config;
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
	/// <summary>Contains and provides all Lab Settings</summary>
	public class LabSettings : BaseProductSettings
	{
        /// <summary>
        /// Computed once from the enum member name, so it holds the text "Photo". It is a public
        /// static field that is not readonly, so reassigning it changes the media type that every
        /// favorite-size getter passes to validate.
        /// </summary>
        public static string MediaType = Velneto.RetailPlatform.DestinationSupport.eMediaType.Photo.ToString();

        /// <summary>
        /// Section for enable switches and screen limits. It is also the prefix spelled out
        /// literally in the list, range and service-level paths below, so renaming it means editing
        /// those literals as well.
        /// </summary>
        private const string labSettingsKey = @"LabSettings\";
        private const string nameMinNumberString = "MinNumber";
        private const string nameMaxNumberString = "MaxNumber";
        private const string nameMaxLengthString = "MaxLength";
        private const string nameSortOrderString = "SortOrder";
        private const string nameConversionString = "Conversion";
        /// <summary>
        /// These two are public, unlike the other value names. They name entries of a service-level
        /// subkey, but this class never reads them itself.
        /// </summary>
        public const string serviceLevelDisplayOrder = "DisplayOrder";
        public const string serviceLevelDatabaseKey = "DatabaseName";

        /// <summary>
        /// Section holding the chosen option values. Several options keep their enable switch under
        /// labSettingsKey and their value here, so a paired setting spans both sections.
        /// </summary>
        private const string labSettingsValuesKey = @"LabSettingsValues\";

        private const string printLimitString = "PrintLimit";
        private const string thankYouTextEnabledString = "ThankYouTextEnabled";
        private const string thankYouTextLine1String = "ThankYouTextLine1";
        private const string thankYouTextLine2String = "ThankYouTextLine2";
        private const string thankYouTextLine3String = "ThankYouTextLine3";
        private const string thankYouTextLine4String = "ThankYouTextLine4";
        private const string thankYouTextLine5String = "ThankYouTextLine5";
        private const string custInfoFirstNameEnabledString = "CustInfoFirstNameEnabled";
        private const string custInfoFirstNameRequiredString = "CustInfoFirstNameRequired";
        private const string custInfoLastNameEnabledString = "CustInfoLastNameEnabled";
        private const string custInfoLastNameRequiredString = "CustInfoLastNameRequired";
        private const string custInfoStreet1EnabledString = "CustInfoStreet1Enabled";
        private const string custInfoStreet1RequiredString = "CustInfoStreet1Required";
        private const string custInfoStreet2EnabledString = "CustInfoStreet2Enabled";
        private const string custInfoStreet2RequiredString = "CustInfoStreet2Required";
        private const string custInfoCityEnabledString = "CustInfoCityEnabled";
        private const string custInfoCityRequiredString = "CustInfoCityRequired";
        private const string custInfoStateEnabledString = "CustInfoStateEnabled";
        private const string custInfoStateRequiredString = "CustInfoStateRequired";
        private const string custInfoZipEnabledString = "CustInfoZipEnabled";
        private const string custInfoZipRequiredString = "CustInfoZipRequired";
        private const string custInfoEmailEnabledString = "CustInfoEmailEnabled";
        private const string custInfoEmailRequiredString = "CustInfoEmailRequired";
        private const string custInfoPrivNoteEnabledString = "CustInfoPrivNoteEnabled";
        private const string custInfoPrivNoteButtonEnabledString = "CustInfoPrivNoteButtonEnabled";
        private const string labOptionTypeOfServiceString = "LabOptionTypeOfService";
        private const string labOptionPromoteVelnetoString = "LabOptionPromoteVelneto";
        private const string labOptionOrderReleaseString = "LabOptionOrderRelease";
        private const string labOptionEnableOrderSummaryString = "LabOptionEnableOrderSummary";
        private const string labOptionDisplayFinishMessageString = "LabOptionDisplayFinishMessage";
        private const string labOptionPrintFinishString = "LabOptionPrintFinish";
        private const string labOptionPrintFinishEnabledString = "LabOptionPrintFinishEnabled";
        private const string labOptionWhiteBorderString = "LabOptionWhiteBorder";
        private const string labOptionWhiteBorderEnabledString = "LabOptionWhiteBorderEnabled";
        private const string labOptionReleaseHoursString = "LabOptionReleaseHours";
        private const string labOptionReleaseMinutesString = "LabOptionReleaseMinutes";
        /// <summary>
        /// The two "Value" names select which subkey of a service-level section is current.
        /// "Service Level 1" and "Service Level 2" match the section names that the service-level
        /// getters write out literally.
        /// </summary>
        private const string ServiceLevel1ValueString = "ServiceLv1 Value";
        private const string ServiceLevel2ValueString = "ServiceLv2 Value";
        private const string ServiceLevel1String = "Service Level 1";
        private const string ServiceLevel2String = "Service Level 2";
        private const string premiumPrintsEnabledString = "PremiumPrintsEnabled";  // value within LabSettingsValues
        private const string premiumPrintsOptionEnabledString = "PremiumPrintsOptionEnabled";
        private const string premiumServiceOptionEnabledString = "PremiumServiceOptionEnabled";
        private const string premiumPrintsTouchBrandingEnabledString = "PremiumPrintsTouchBrandingEnabled";
        private const string premiumPrintsPaperEnabledString = "PremiumPrintsPaperEnabled";

        private const string printProductsPhotoIDPassportGuideEnabledString = "PrintProductsPhotoIDPassportGuideEnabled";
        private const string printProductsPhotoIDHeadSizeString = "PrintProductsPhotoIDHeadSize";
		/// <summary>
		/// Public, while the head-size name beside it is private, so code outside this class can
		/// address the crown-size value directly.
		/// </summary>
		public const string printProductsPhotoIDCrownSizeString = "PrintProductsPhotoIDCrownSize";
        private const string printProductsStandardBatchEnlargementEnabledString = "PrintProductsStandardBatchEnlargementEnabled";
        private const string printProductsStandardBatchEnlargementString = "PrintProductsStandardBatchEnlargement";
        private const string printProductsStandardSizeDefaultString = "PrintProductsStandardSizeDefault";
        private const string printProductsStandardSizeFavorite1String = "PrintProductsStandardSizeFavorite1";
        private const string printProductsStandardSizeFavorite2String = "PrintProductsStandardSizeFavorite2";
        private const string printProductsPhotoIDSizeDefaultString = "PrintProductsPhotoIDSizeDefault";
        /// <summary>
        /// These list names match the subsections that the list getters further down build from
        /// literal paths. Keep both spellings in step if either one changes.
        /// </summary>
        private const string printProductsPhotoIDHeadSizeListString = "PrintProductsPhotoIDHeadSizeList";
        private const string printProductsStandardSizeDefaultListString = "PrintProductsStandardSizeDefaultList";
        private const string servicePrintProductsStandardSizeDefaultListString = "PrintProductsServiceStandardSizeDefaultList";
        private const string squarePrintProductsSizeDefaultString = "SquarePrintProductsSizeDefault";
        private const string squarePrintProductsSizeFavorite1String = "SquarePrintProductsSizeFavorite1";
        private const string squarePrintProductsSizeFavorite2String = "SquarePrintProductsSizeFavorite2";
        private const string squarePrintProductsSizeDefaultListString = "SquarePrintProductsSizeDefaultList";

        private const string productCodesEnabledString = "ProductCodesEnabled";
        private const string productCodesLinesString = "ProductCodesLines";

        /// <summary>
        /// Defaults passed to Cfg when a getter reads a value. Changing one changes what callers
        /// see wherever the value has not been stored.
        /// </summary>
        private const int defPrintLimit = 200;
        private const bool defThankYouTextEnabled = false;
        private const string defThankYouTextLine1 = "";
        private const string defThankYouTextLine2 = "";
        private const string defThankYouTextLine3 = "";
        private const string defThankYouTextLine4 = "";
        private const string defThankYouTextLine5 = "";
        private const bool defCustInfoFirstNameEnabled = false;
        private const bool defCustInfoFirstNameRequired = false;
        private const bool defCustInfoLastNameEnabled = false;
        private const bool defCustInfoLastNameRequired = false;
        private const bool defCustInfoStreet1Enabled = false;
        private const bool defCustInfoStreet1Required = false;
        private const bool defCustInfoStreet2Enabled = false;
        private const bool defCustInfoStreet2Required = false;
		private const bool defCustInfoCityEnabled = false;
        private const bool defCustInfoCityRequired = false;
        private const bool defCustInfoStateEnabled = false;
        private const bool defCustInfoStateRequired = false;
        private const bool defCustInfoZipEnabled = false;
        private const bool defCustInfoZipRequired = false;		
        private const bool defCustInfoEmailEnabled = false;
        private const bool defCustInfoEmailRequired = false;
		private const bool defCustInfoPrivNoteEnabled = false;
		private const bool defCustInfoPrivNoteButtonEnabled = false;
        private const string defLabOptionTypeOfService = "Next Day Service";
        private const bool defLabOptionPromoteVelneto = true;
        private const string defLabOptionOrderRelease = "Release Immediately";
        private const bool defLabOptionEnableOrderSummary = false;
        private const bool defLabOptionDisplayFinishMessage = false;
        private const bool defLabOptionPrintFinishEnabled = false;
        private const string defLabOptionPrintFinish = "Matte";
        private const bool defLabOptionWhiteBorderEnabled = false;
        private const string defLabOptionWhiteBorder = "Yes";
        /// <summary>
        /// Together with the minutes default, the default release time is 21:00. It lies inside the
        /// 0–23 hour and 0–59 minute bounds defined below.
        /// </summary>
        private const int defLabOptionReleaseHours = 21;
        private const int defLabOptionReleaseMinutes = 0;
        private const bool defPremiumPrintsEnabled = false;
        private const bool defPremiumPrintsOptionEnabled = false;
        private const bool defPremiumPrintsPaperEnabled = false;
        private const bool defPremiumServiceOptionEnabled = false;
        private const bool defPremiumPrintsTouchBrandingEnabled = false;

        private const bool defPrintProductsPhotoIDPassportGuideEnabled = true;
        private const string defPrintProductsPhotoIDHeadSize = "65%";
		private const string defPrintProductsPhotoIDCrownSize = "25%";
        private const bool defPrintProductsStandardBatchEnlargementEnabled = true;
        private const string defPrintProductsStandardBatchEnlargement = "Lab";
        private const string defPrintProductsStandardSizeDefault = "";
        private const string defPrintProductsStandardSizeFavorite1 = "None";
        private const string defPrintProductsStandardSizeFavorite2 = "None";
        private const string defPrintProductsPhotoIDSizeDefault = "";
        private const string defSquarePrintProductsSizeDefault = "6x6";
        private const string defSquarePrintProductsSizeFavorite1 = "None";
        private const string defSquarePrintProductsSizeFavorite2 = "None";

        private const bool defProductCodesEnabled = false;

        /// <summary>
        /// Fallback bounds for the read-only range properties. For example, the default print limit
        /// of 200 falls inside 1–999, and each thank-you line allows 24 characters.
        /// </summary>
        private const int defMinNumberPrintLimit = 1;
        private const int defMaxNumberPrintLimit = 999;
        private const int defMaxLengthThankYouTextLine1 = 24;
        private const int defMaxLengthThankYouTextLine2 = 24;
        private const int defMaxLengthThankYouTextLine3 = 24;
        private const int defMaxLengthThankYouTextLine4 = 24;
        private const int defMaxLengthThankYouTextLine5 = 24;
        private const int defMinNumberLabOptionReleaseHours = 0;
        private const int defMaxNumberLabOptionReleaseHours = 23;
        private const int defMinNumberLabOptionReleaseMinutes = 0;
        private const int defMaxNumberLabOptionReleaseMinutes = 59;
		/// <summary>Default maximum length of a product code line.</summary>
        private int defMaxLengthProductCodesLines = 20;
        /// <summary>
        /// Backing store for Instance. It stays null until the first access.
        /// </summary>
        private static LabSettings labSettings = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public LabSettings()
		{
		}

		/// <summary>Instance</summary>
		public static LabSettings Instance
		{
			get
			{
                // Creates the instance on first use only. Later calls return the same object, and
                // the empty constructor means creating it does no work of its own.
                if (labSettings == null)
                {
                    labSettings = new LabSettings();
                }
                
				return labSettings;
			}
		} 

		/// <summary>Id for default print limit</summary>
		public int PrintLimit
		{
			get
			{
				// Passes defPrintLimit (200) to Cfg as the default for the PrintLimit value.
				return (Cfg.GetInt(labSettingsValuesKey, printLimitString, defPrintLimit));
			}
			set
			{
				// Stores the value as given. This class never checks it against
				// MinNumberPrintLimit or MaxNumberPrintLimit; those bounds are exposed separately.
				Cfg.SetInt(labSettingsValuesKey, printLimitString, value);
			}
		}

		/// <summary>Id to enable/disable thank you text showing</summary>
		public bool EnableThankYouText
		{
			get
			{
				// The enable switch lives in LabSettingsValues, unlike the print-finish and
				// white-border switches, which live under labSettingsKey.
				return (Cfg.GetBool(labSettingsValuesKey, thankYouTextEnabledString, defThankYouTextEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, thankYouTextEnabledString, value);
			}
		}
		
		/// <summary>Id for default thank you text</summary>
		public string ThankYouTextLine1
		{
			get
			{
				// The five thank-you lines follow the same pattern, each with its own name and its
				// own empty default. Their length limits come from MaxLengthThankYouTextLine1 to
				// 5, and the setters do not apply those limits.
				return (Cfg.GetString(labSettingsValuesKey, thankYouTextLine1String, defThankYouTextLine1));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, thankYouTextLine1String, value);
			}
		}
		
		/// <summary>Id for default thank you text</summary>
		public string ThankYouTextLine2
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, thankYouTextLine2String, defThankYouTextLine2));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, thankYouTextLine2String, value);
			}
		}
		
		/// <summary>Id for default thank you text</summary>
		public string ThankYouTextLine3
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, thankYouTextLine3String, defThankYouTextLine3));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, thankYouTextLine3String, value);
			}
		}
		
		/// <summary>Id for default thank you text</summary>
		public string ThankYouTextLine4
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, thankYouTextLine4String, defThankYouTextLine4));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, thankYouTextLine4String, value);
			}
		}
		
		/// <summary>Id for default thank you text</summary>
		public string ThankYouTextLine5
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, thankYouTextLine5String, defThankYouTextLine5));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, thankYouTextLine5String, value);
			}
		}		

		/// <summary>Id to configure lab default for shipment type</summary>
		public string LabOptionTypeOfService
		{
			get
			{
				// The default is the text "Next Day Service". A caller that compares the result
				// against fixed text must match this spelling exactly.
				return (Cfg.GetString(labSettingsValuesKey, labOptionTypeOfServiceString, defLabOptionTypeOfService));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, labOptionTypeOfServiceString, value);
			}
		}
		
		/// <summary>Id to configure lab default for on kiosk customer promo</summary>
		public bool LabOptionPromoteVelneto
		{
			get
			{
				return (Cfg.GetBool(labSettingsValuesKey, labOptionPromoteVelnetoString, defLabOptionPromoteVelneto));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, labOptionPromoteVelnetoString, value);
			}
		}

		/// <summary>Id to configure lab default for order summary/detail display</summary>
		public bool LabOptionEnableOrderSummary
		{
			get
			{
				return (Cfg.GetBool(labSettingsValuesKey, labOptionEnableOrderSummaryString, defLabOptionEnableOrderSummary));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, labOptionEnableOrderSummaryString, value);
			}
		}
     		
		/// <summary>Id to configure lab default for release labeled/boxed item condition</summary>
		public bool LabOptionDisplayFinishMessage
		{
			get
			{
				return (Cfg.GetBool(labSettingsValuesKey, labOptionDisplayFinishMessageString, defLabOptionDisplayFinishMessage));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, labOptionDisplayFinishMessageString, value);
			}
		}

		/// <summary>Id to configure lab default for enablement of print finish display</summary>
		public bool LabOptionPrintFinishEnabled
		{
			get
			{
				// Reads the switch from labSettingsKey, while LabOptionPrintFinish reads its value
				// from labSettingsValuesKey. The two halves of the option are stored in different
				// sections.
				return (Cfg.GetBool(labSettingsKey, labOptionPrintFinishEnabledString, defLabOptionPrintFinishEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsKey, labOptionPrintFinishEnabledString, value);
			}
		}
			
		/// <summary>Id to configure lab default for print finish</summary>
		public string LabOptionPrintFinish
		{
			get
			{
				// Defaults to "Matte" whether or not LabOptionPrintFinishEnabled is true. This
				// getter does not consult the switch.
				return (Cfg.GetString(labSettingsValuesKey, labOptionPrintFinishString, defLabOptionPrintFinish));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, labOptionPrintFinishString, value);
			}
		}

		/// <summary>Id to configure lab default for enablement of white border option</summary>
		public bool LabOptionWhiteBorderEnabled
		{
			get
			{
				// The switch and its value are split in the same way as the print-finish pair. The
				// value getter below defaults to "Yes" independently of this switch.
				return (Cfg.GetBool(labSettingsKey, labOptionWhiteBorderEnabledString, defLabOptionWhiteBorderEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsKey, labOptionWhiteBorderEnabledString, value);
			}
		}

		/// <summary>Id to configure lab default for white border on/off</summary>
		public string LabOptionWhiteBorder
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, labOptionWhiteBorderString, defLabOptionWhiteBorder));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, labOptionWhiteBorderString, value);
			}
		}

		/// <summary>Id to configure lab default for release print time in hours</summary>
		public int LabOptionReleaseHours
		{
			get
			{
				// Returns whatever integer is stored. Range checking against the 0–23 bounds is
				// left to users of MinNumberLabOptionReleaseHours and
				// MaxNumberLabOptionReleaseHours.
				return (Cfg.GetInt(labSettingsValuesKey, labOptionReleaseHoursString, defLabOptionReleaseHours));
			}
			set
			{
				Cfg.SetInt(labSettingsValuesKey, labOptionReleaseHoursString, value);
			}
		}

		/// <summary>Id to configure lab default for release print time in minutes</summary>
		public int LabOptionReleaseMinutes
		{
			get
			{
				return (Cfg.GetInt(labSettingsValuesKey, labOptionReleaseMinutesString, defLabOptionReleaseMinutes));
			}
			set
			{
				Cfg.SetInt(labSettingsValuesKey, labOptionReleaseMinutesString, value);
			}
		}

		/// <summary>Id to configure lab default for release printing</summary>
		public string LabOptionOrderRelease
		{
			get
			{
				// Defaults to the text "Release Immediately". The release hours and minutes are
				// separate settings that this getter does not combine with it.
				return (Cfg.GetString(labSettingsValuesKey, labOptionOrderReleaseString, defLabOptionOrderRelease));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, labOptionOrderReleaseString, value);
			}
		}

		/// <summary>Is premium option available to users?</summary>
		public bool PremiumPrintsOptionEnabled
		{
			get
			{
                // The option and paper switches sit under labSettingsKey. The other premium flags
                // below sit under labSettingsValuesKey, so take care to use the right section when
                // adding a premium setting.
                return (Cfg.GetBool(labSettingsKey, premiumPrintsOptionEnabledString, defPremiumPrintsOptionEnabled));				
			}
			set
			{
				Cfg.SetBool(labSettingsKey, premiumPrintsOptionEnabledString, value);
			}
		}
		/// <summary>
		/// Paper option enabled in the config
		/// </summary>
		public bool PremiumPrintsPaperEnabled
		{
			get
			{
				return (Cfg.GetBool(labSettingsKey, premiumPrintsPaperEnabledString, defPremiumPrintsPaperEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsKey, premiumPrintsPaperEnabledString, value);
			}

		}
		
		/// <summary>Is user allowed to select premium option in Service Options in Order Detail?</summary>
		public bool PremiumPrintsEnabled
		{
			get
			{
				// Stored in LabSettingsValues. It is separate from PremiumPrintsOptionEnabled,
				// which is read from labSettingsKey.
				return (Cfg.GetBool(labSettingsValuesKey, premiumPrintsEnabledString, defPremiumPrintsEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, premiumPrintsEnabledString, value);
			}
		}

		/// <summary>Is premium prints service option available?</summary>
		public bool PremiumServiceOptionEnabled
		{
			get
			{
				return (Cfg.GetBool(labSettingsValuesKey, premiumServiceOptionEnabledString, defPremiumServiceOptionEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, premiumServiceOptionEnabledString, value);
			}
		}

		/// <summary>Is Touch branding for premium printing to be used?</summary>
		public bool PremiumPrintsTouchBrandingEnabled
		{
			get
			{
				return (Cfg.GetBool(labSettingsValuesKey, premiumPrintsTouchBrandingEnabledString, defPremiumPrintsTouchBrandingEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, premiumPrintsTouchBrandingEnabledString, value);
			}
		}

        /// <summary>
        /// Names the subkey of "LabSettings\Service Level 1" that ServiceLevel1DatabaseKey looks
        /// up.
        /// </summary>
        public string ServiceLv1Value
        {
             get
			{
                // "Basic" is also hard-coded as the default inside ServiceLevel1DatabaseKey.
                // Change both together, or the two getters will disagree when nothing is stored.
                return (Cfg.GetString(labSettingsValuesKey, ServiceLevel1ValueString, "Basic"));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, ServiceLevel1ValueString, value);
			}
        }

        public string ServiceLv2Value
        {
            get
			{
                return (Cfg.GetString(labSettingsValuesKey, ServiceLevel2ValueString, "Premium"));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, ServiceLevel2ValueString, value);
			}
        }

        public ServiceLevelDefinition[] ServiceLevelList1
        {
            get
            {
				// Enumerates the subkeys of the service-level section. Each subkey name becomes
				// one ServiceLevelDefinition built from that section and name.
				string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\Service Level 1");
				ArrayList sortList = new ArrayList();
				foreach (string name in keyNames)
				{
					// Parse service level setting so sort happens on values instead of simple alpha
					ServiceLevelDefinition service = new ServiceLevelDefinition(@"LabSettings\Service Level 1", name);
					// Entries whose DatabaseKey is null are dropped, so the result can be shorter
					// than the number of subkeys, or empty.
					if (service.DatabaseKey != null)
					{
						sortList.Add(service);
					}
				}
				
				// ArrayList.Sort with no comparer uses the elements' own IComparable
				// implementation. The order therefore depends on how ServiceLevelDefinition
				// compares, not on the subkey names.
				sortList.Sort();

				// Convert ArrayList to array
				ServiceLevelDefinition[] returnArray = new ServiceLevelDefinition[sortList.Count];
				// Copies into a typed array, so callers get ServiceLevelDefinition[] rather than
				// an ArrayList. A new array is built on every read.
				sortList.CopyTo(returnArray);
				return returnArray;
            }
        }
        public ServiceLevelDefinition[] ServiceLevelList2
        {
			get
            {
				// Same steps as ServiceLevelList1, applied to the "Service Level 2" section.
				string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\Service Level 2");
				ArrayList sortList = new ArrayList();
				foreach (string name in keyNames)
				{
					// Parse service level setting so sort happens on values instead of simple alpha
					ServiceLevelDefinition service = new ServiceLevelDefinition(@"LabSettings\Service Level 2", name);
					if (service.DatabaseKey != null)
					{
						sortList.Add(service);
					}
				}
				
				sortList.Sort();

				// Convert ArrayList to array
				ServiceLevelDefinition[] returnArray = new ServiceLevelDefinition[sortList.Count];
				sortList.CopyTo(returnArray);
				return returnArray;
            }
        }

		public string ServiceLevel1DatabaseKey
		{
			get
			{
				// Returned when no subkey name matches the selected value, for example when the
				// stored value names a level that has been removed.
				string ret = "Invalid_DatabaseKey";
				// Reads the selected level with the same name and "Basic" default that
				// ServiceLv1Value uses.
				string serviceLv1Value = Cfg.GetString(labSettingsValuesKey, ServiceLevel1ValueString, "Basic");

				// get list of service levels
				string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\Service Level 1");

				// for each service level, look for a match
				foreach (string str in keyNames)
				{
					// Uses string.Equals, which is ordinal and case-sensitive. A stored "basic"
					// does not match a subkey "Basic".
					if (serviceLv1Value.Equals(str))
					{
						ServiceLevelDefinition svcDef = new ServiceLevelDefinition(@"LabSettings\Service Level 1", str);
						// Only the matching subkey is parsed. If its DatabaseKey is null, null is
						// returned rather than the invalid marker. Example: value "Basic" with
						// subkeys "Basic" and "Express" returns the DatabaseKey read for "Basic".
						ret = svcDef.DatabaseKey;
						break;
					}
				}
				// The loop stops at the first match, so a duplicate name later in the list never
				// affects the result.
				return ret;
			}
		}

		public string ServiceLevel2DatabaseKey
		{
			get
			{
				// Mirrors ServiceLevel1DatabaseKey for the second section. Here the default
				// "Premium" must stay equal to the one used in ServiceLv2Value.
				string ret = "Invalid_DatabaseKey";
				string serviceLv2Value = Cfg.GetString(labSettingsValuesKey, ServiceLevel2ValueString, "Premium");

				// get list of service levels
				string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\Service Level 2");

				// for each service level, look for a match
				foreach (string str in keyNames)
				{
					if (serviceLv2Value.Equals(str))
					{
                        ServiceLevelDefinition svcDef = new ServiceLevelDefinition(@"LabSettings\Service Level 2", str);
						ret = svcDef.DatabaseKey;
						break;
					}
				}
				return ret;
			}
		}

		/// <summary>Do we show the product code textbox?</summary>
        public bool ProductCodesEnabled
        {
            get
            {
                // The switch sits under labSettingsKey. The matching length limit,
                // MaxLengthProductCodesLines, is read from the ProductCodesLines subsection.
                return (Cfg.GetBool(labSettingsKey, productCodesEnabledString, defProductCodesEnabled));
            }
            set
            {
                Cfg.SetBool(labSettingsKey, productCodesEnabledString, value);
            }
        }

		/// <summary>Id to show photo id guide setting</summary>
		public bool PrintProductsPhotoIDPassportGuideEnabled
		{
			get
			{
				return (Cfg.GetBool(labSettingsValuesKey, printProductsPhotoIDPassportGuideEnabledString, defPrintProductsPhotoIDPassportGuideEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, printProductsPhotoIDPassportGuideEnabledString, value);
			}
		}
		
		/// <summary>Id to show default head size for photo id products</summary>
		public string PrintProductsPhotoIDHeadSize
		{
			get
			{
				// The head-size default is the text "65%", kept as a string. Any numeric use
				// requires callers to parse it.
				return (Cfg.GetString(labSettingsValuesKey, printProductsPhotoIDHeadSizeString, defPrintProductsPhotoIDHeadSize));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, printProductsPhotoIDHeadSizeString, value);
			}
		}

		/// <summary>Id to show default crown height for photo id products</summary>
		public string PrintProductsPhotoIDCrownSize
		{
			get
			{
				// The crown-size default is the text "25%". Stored values are returned as text
				// with no parsing.
				return (Cfg.GetString(labSettingsValuesKey, printProductsPhotoIDCrownSizeString, defPrintProductsPhotoIDCrownSize));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, printProductsPhotoIDCrownSizeString, value);
			}
		}
		
		/// <summary>Id to show/hide standard batch enlargement setting</summary>
		public bool PrintProductsStandardBatchEnlargementEnabled
		{
			get
			{
				return (Cfg.GetBool(labSettingsValuesKey, printProductsStandardBatchEnlargementEnabledString, defPrintProductsStandardBatchEnlargementEnabled));
			}
			set
			{
				Cfg.SetBool(labSettingsValuesKey, printProductsStandardBatchEnlargementEnabledString, value);
			}
		}

		/// <summary>Id to show default standard batch enlargement setting</summary>
		public string PrintProductsStandardBatchEnlargement
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, printProductsStandardBatchEnlargementString, defPrintProductsStandardBatchEnlargement));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, printProductsStandardBatchEnlargementString, value);
			}
		}
		
		/// <summary>Id to show default standard size for PMS products</summary>
		public string PrintProductsStandardSizeDefault
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, printProductsStandardSizeDefaultString, defPrintProductsStandardSizeDefault));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, printProductsStandardSizeDefaultString, value);
			}
		}
		
		/// <summary>Id to show favorite standard size 1 for PMS products</summary>
		public string PrintProductsStandardSizeFavorite1
		{
			get
			{
                // Reads the stored favorite, with "None" as the default argument.
                string amap = Cfg.GetString(labSettingsValuesKey, printProductsStandardSizeFavorite1String, defPrintProductsStandardSizeFavorite1);
                // Passes the stored value, the MediaType field and the "None" default to validate,
                // and returns its result. Unlike PrintProductsStandardSizeDefault, the favorites
                // are not returned raw.
                string fm1 = validate(amap, MediaType, defPrintProductsStandardSizeFavorite1);
                return fm1;
            }
			set
			{
				Cfg.SetString(labSettingsValuesKey, printProductsStandardSizeFavorite1String, value);
			}
		}
		
		/// <summary>Id to show favorite standard size 2 for PMS products</summary>
		public string PrintProductsStandardSizeFavorite2
		{
			get
			{
                string amap = Cfg.GetString(labSettingsValuesKey, printProductsStandardSizeFavorite2String, defPrintProductsStandardSizeFavorite2);
                string fm2 = validate(amap, MediaType, defPrintProductsStandardSizeFavorite2);
                return fm2;
            }
			set
			{
				Cfg.SetString(labSettingsValuesKey, printProductsStandardSizeFavorite2String, value);
			}
		}

		/// <summary>Id to show default square size for PMS products</summary>
		public string SquarePrintProductsSizeDefault
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, squarePrintProductsSizeDefaultString, defSquarePrintProductsSizeDefault));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, squarePrintProductsSizeDefaultString, value);
			}
		}
		
		/// <summary>Id to show favorite square size 1 for PMS products</summary>
		public string SquarePrintProductsSizeFavorite1
		{
			get
			{
                // Square favorites go through validate with the same Photo MediaType as the
                // standard favorites, each with its own "None" default.
                string amap = Cfg.GetString(labSettingsValuesKey, squarePrintProductsSizeFavorite1String, defSquarePrintProductsSizeFavorite1);
                string fm1 = validate(amap, MediaType, defSquarePrintProductsSizeFavorite1);
                return fm1;
            }
			set
			{
				Cfg.SetString(labSettingsValuesKey, squarePrintProductsSizeFavorite1String, value);
			}
		}
		
		/// <summary>Id to show favorite square size 2 for PMS products</summary>
		public string SquarePrintProductsSizeFavorite2
		{
			get
			{
                string amap = Cfg.GetString(labSettingsValuesKey, squarePrintProductsSizeFavorite2String, defSquarePrintProductsSizeFavorite2);
                string fm2 = validate(amap, MediaType, defSquarePrintProductsSizeFavorite2);
                return fm2;
            }
			set
			{
				Cfg.SetString(labSettingsValuesKey, squarePrintProductsSizeFavorite2String, value);
			}
		}

		/// <summary>Id to show default size for photo id products</summary>
		public string PrintProductsPhotoIDSizeDefault
		{
			get
			{
				return (Cfg.GetString(labSettingsValuesKey, printProductsPhotoIDSizeDefaultString, defPrintProductsPhotoIDSizeDefault));
			}
			set
			{
				Cfg.SetString(labSettingsValuesKey, printProductsPhotoIDSizeDefaultString, value);
			}
		}		

		/// <summary>Returns minimum print limit allowed in config screen</summary>		
		public int MinNumberPrintLimit
		{
			get
			{
				// The bounds sit in a subsection named after the setting, LabSettings\PrintLimit,
				// not in the section that holds the value. The property has no setter, so the
				// bounds can only change in the stored configuration.
				return (Cfg.GetInt(@"LabSettings\PrintLimit", nameMinNumberString, defMinNumberPrintLimit));
			}
		}
		
		/// <summary>Returns maximum print limit allowed in config screen</summary>		
		public int MaxNumberPrintLimit
		{
			get
			{
				return (Cfg.GetInt(@"LabSettings\PrintLimit", nameMaxNumberString, defMaxNumberPrintLimit));
			}
		}

		/// <summary>Returns length of thank you text line 1 allowed in config screen</summary>		
		public int MaxLengthThankYouTextLine1
		{
			get
			{
				// Each thank-you line has its own subsection and MaxLength value, all defaulting
				// to 24.
				return (Cfg.GetInt(@"LabSettings\ThankYouTextLine1", nameMaxLengthString, defMaxLengthThankYouTextLine1));
			}
		}
		
		/// <summary>Returns length of thank you text line 2 allowed in config screen</summary>		
		public int MaxLengthThankYouTextLine2
		{
			get
			{
				return (Cfg.GetInt(@"LabSettings\ThankYouTextLine2", nameMaxLengthString, defMaxLengthThankYouTextLine2));
			}
		}
		
		/// <summary>Returns length of thank you text line 3 allowed in config screen</summary>		
		public int MaxLengthThankYouTextLine3
		{
			get
			{
				return (Cfg.GetInt(@"LabSettings\ThankYouTextLine3", nameMaxLengthString, defMaxLengthThankYouTextLine3));
			}
		}
		
		/// <summary>Returns length of thank you text line 4 allowed in config screen</summary>		
		public int MaxLengthThankYouTextLine4
		{
			get
			{
				return (Cfg.GetInt(@"LabSettings\ThankYouTextLine4", nameMaxLengthString, defMaxLengthThankYouTextLine4));
			}
		}
		
		/// <summary>Returns length of thank you text line 5 allowed in config screen</summary>		
		public int MaxLengthThankYouTextLine5
		{
			get
			{
				return (Cfg.GetInt(@"LabSettings\ThankYouTextLine5", nameMaxLengthString, defMaxLengthThankYouTextLine5));
			}
		}

		/// <summary>Returns minimum release print time in hours</summary>		
		public int MinNumberLabOptionReleaseHours
		{
			get
			{
				// The hour bounds default to 0 and 23 and the minute bounds to 0 and 59, which
				// matches a 24-hour clock.
				return (Cfg.GetInt(@"LabSettings\LabOptionReleaseHours", nameMinNumberString, defMinNumberLabOptionReleaseHours));
			}
		}
		
		/// <summary>Returns maximum release print time in hours</summary>		
		public int MaxNumberLabOptionReleaseHours
		{
			get
			{
				return (Cfg.GetInt(@"LabSettings\LabOptionReleaseHours", nameMaxNumberString, defMaxNumberLabOptionReleaseHours));
			}
		}

		/// <summary>Returns minimum release print time in minutes</summary>		
		public int MinNumberLabOptionReleaseMinutes
		{
			get
			{
				return (Cfg.GetInt(@"LabSettings\LabOptionReleaseMinutes", nameMinNumberString, defMinNumberLabOptionReleaseMinutes));
			}
		}
		
		/// <summary>Returns maximum release print time in minutes</summary>		
		public int MaxNumberLabOptionReleaseMinutes
		{
			get
			{
				return (Cfg.GetInt(@"LabSettings\LabOptionReleaseMinutes", nameMaxNumberString, defMaxNumberLabOptionReleaseMinutes));
			}
		}

		/// <summary>Photo ID head size list defined in LabSettings</summary>		
		public string[] PrintProductsPhotoIDHeadSizeList
		{
			// Returns subkey names ordered by each subkey's SortOrder value rather than
			// alphabetically.
			get
			{
				// Get list of sections under LabSettings\PrintProductsPhotoIDHeadSizeList
				string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\PrintProductsPhotoIDHeadSizeList");

				// Create two element array for sorting names by sort order value
				int[] sortOrderKeys = new int[keyNames.Length];
				// Declared outside the loop, though only the loop uses it.
				int index;

				// Builds a parallel array in which sortOrderKeys[i] belongs to keyNames[i].
				for (index = 0; index < keyNames.Length; index++)
				{
					// A subkey without SortOrder gets 0, so it sorts ahead of any subkey with a
					// positive order.
					sortOrderKeys[index] = Cfg.GetInt(@"LabSettings\PrintProductsPhotoIDHeadSizeList\" + keyNames[index], nameSortOrderString, 0);
				}

				// Array.Sort(keys, items) reorders keyNames alongside the integers. Example: A=2,
				// B=1, C=3 gives B, A, C. The sort is not stable, so names sharing an order value
				// may appear in any relative order.
				Array.Sort(sortOrderKeys, keyNames);

				// Copies the sorted names element by element into a separate result array.
				string[] returnArray = new string[keyNames.Length];
				for (int i=0; i<keyNames.Length; i++)
				{
					returnArray[i] = keyNames[i];
				}
				return returnArray;
			}
		}

		/// <summary>Photo ID head size conversion list defined in LabSettings</summary>		
		public string[] PrintProductsPhotoIDHeadSizeConversionList
		{
			get
			{
				// Get list of sections under LabSettings\PrintProductsPhotoIDHeadSizeList
				string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\PrintProductsPhotoIDHeadSizeList");

				// Create two element array for sorting names by sort order value
				int[] sortOrderKeys = new int[keyNames.Length];
				int index;

				for (index = 0; index < keyNames.Length; index++)
				{
					// Uses the same path and SortOrder reads as PrintProductsPhotoIDHeadSizeList,
					// so both getters put the subkeys in the same order.
					sortOrderKeys[index] = Cfg.GetInt(@"LabSettings\PrintProductsPhotoIDHeadSizeList\" + keyNames[index], nameSortOrderString, 0);
				}

				// Because the ordering matches, entry i here is the Conversion for name i of
				// PrintProductsPhotoIDHeadSizeList, assuming the configuration does not change
				// between the two reads.
				Array.Sort(sortOrderKeys, keyNames);
				
				string[] returnArray = new string[keyNames.Length];
				for (int i=0; i<keyNames.Length; i++)
				{
					// A subkey without a Conversion value contributes the default passed here,
					// keeping both arrays the same length.
					returnArray[i] = Cfg.GetString(@"LabSettings\PrintProductsPhotoIDHeadSizeList\" + keyNames[i], nameConversionString, "");
				}
				return returnArray;
			}
		}

		/// <summary>
		/// Standard size list defined in LabSettings
		/// </summary>		
		public string[] PrintProductsStandardSizeDefaultList
		{
			get
			{
				// Get list of sections under LabSettings\PrintProductsStandardSizeDefaultList
				string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\PrintProductsStandardSizeDefaultList");

				// Create two element array for sorting names by sort order value
				int[] sortOrderKeys = new int[keyNames.Length];
				int index;

				for (index = 0; index < keyNames.Length; index++)
				{
					// Same SortOrder-based ordering as the head-size list, applied to the standard
					// size subsection.
					sortOrderKeys[index] = Cfg.GetInt(@"LabSettings\PrintProductsStandardSizeDefaultList\" + keyNames[index], nameSortOrderString, 0);
				}

				Array.Sort(sortOrderKeys, keyNames);
				
				string[] returnArray = new string[keyNames.Length];
				for (int i=0; i<keyNames.Length; i++)
				{
					returnArray[i] = keyNames[i];
				}
				return returnArray;
			}
		}

		/// <summary>Square size list defined in LabSettings</summary>		
		public string[] SquarePrintProductsSizeDefaultList
		{
			get
			{
				// Get list of sections under LabSettings\SquarePrintProductsSizeDefaultList
				string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\SquarePrintProductsSizeDefaultList");

				// Create two element array for sorting names by sort order value
				int[] sortOrderKeys = new int[keyNames.Length];
				int index;

				for (index = 0; index < keyNames.Length; index++)
				{
					// Orders the square-size subkeys by SortOrder, with a missing value counting
					// as 0.
					sortOrderKeys[index] = Cfg.GetInt(@"LabSettings\SquarePrintProductsSizeDefaultList\" + keyNames[index], nameSortOrderString, 0);
				}

				Array.Sort(sortOrderKeys, keyNames);
				
				string[] returnArray = new string[keyNames.Length];
				for (int i=0; i<keyNames.Length; i++)
				{
					returnArray[i] = keyNames[i];
				}
				return returnArray;
			}
		}
        /// <summary>
        /// Same sorting pattern, applied to the PrintProductsServiceStandardSizeDefaultList
        /// subsection.
        /// </summary>
        public string[] PrintProductsServiceStandardSizeDefaultList
        {
            get
            {
                // Get list of sections under LabSettings\PrintProductsServiceStandardSizeDefaultList
                string[] keyNames = Cfg.GetSubKeyNames(@"LabSettings\PrintProductsServiceStandardSizeDefaultList");

                // Create two element array for sorting names by sort order value
                int[] sortOrderKeys = new int[keyNames.Length];
                int index;

                for (index = 0; index < keyNames.Length; index++)
                {
                    // Each subkey's SortOrder is read from its own path under the service standard
                    // size list.
                    sortOrderKeys[index] = Cfg.GetInt(@"LabSettings\PrintProductsServiceStandardSizeDefaultList\" + keyNames[index], nameSortOrderString, 0);
                }

                Array.Sort(sortOrderKeys, keyNames);

                string[] returnArray = new string[keyNames.Length];
                for (int i = 0; i < keyNames.Length; i++)
                {
                    returnArray[i] = keyNames[i];
                }
                return returnArray;
            }
        }
		/// <summary>Returns length of product code allowed in LabSettings.xml</summary>		
		public int MaxLengthProductCodesLines
		{
			get
			{
                // Falls back to the instance field defMaxLengthProductCodesLines (20) when
                // ProductCodesLines has no MaxLength.
                return (Cfg.GetInt(@"LabSettings\ProductCodesLines", nameMaxLengthString, defMaxLengthProductCodesLines));
			}
		}

        /// <summary>
        /// Calls resetDefaultSchedType on OmGUSSupport.Instance. It touches none of the settings
        /// held by this class.
        /// </summary>
        public void ResetGUSSchedule()
        {
            OmGUSSupport.Instance.resetDefaultSchedType();
        }
    }
}
