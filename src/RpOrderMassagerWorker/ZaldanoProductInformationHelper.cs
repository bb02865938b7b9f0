/*
 * Reads one DigiSpec product record and its attribute and modifier child rows into fields exposed
 * through read-only properties, so callers work with typed values instead of looking up attribute
 * rows. The constructor runs populateInformation at once. IsOk reports whether that succeeded, and
 * any exception there is logged and sets IsOk to false rather than escaping. Population also finds
 * the Zaldano folder from the record's SpecFileName and picks the first listed PDF file that
 * exists in it. When something is missing, AddInfoToProduct writes an ErrorInfo attribute row back
 * onto the same record and saves it.
 */
using System;
using System.IO;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.Config;

namespace RpOrderMassagerWorker
{
	/// <summary>
	/// Helper class to get information from the DigiSpec ProductRecord into an easier to use class.
	/// </summary>
	internal class ZaldanoProductInformationHelper
	{
		/// <summary>
		/// Result of population: false after an exception, or when the folder or PDF file was not
		/// found.
		/// </summary>
		bool											m_bIsOk;
		ILoggingHelper									Logger;
		IRow											m_DigiSpecProductRecord;
		CompletionStatus								m_completionStatus;
		string											m_BundleProductIdentifier;
		string											m_RealDestination;
		string											m_RealBundleGroupId;
		string											m_PageProductIdentifier;
		string											m_AdditionalPageProductIdentifier;
		string											m_OrderLineId;
		string[]										m_Modifiers;
		/// <summary>
		/// Fields initialised to -1 keep that value when the matching attribute is absent, so -1
		/// marks a value the record did not supply.
		/// </summary>
		int												m_nRealServiceLevel = -1;
		string											m_digiSpecProductRecordId;
		int												m_nNumberOfCopies = -1;
		int												m_nTotalNumberOfPages = -1;
		int												m_nNumberOfAdditionalPages = -1;
		int												m_nMultiPageGroupNumber = -1;
		/// <summary>
		/// AssetCount is not filled from the record. It stays -1 until a caller assigns it through
		/// the property setter.
		/// </summary>
		int												m_nAssetCount = -1;
		string											m_ZaldanoFolderSpec;
		string											m_pagesPDFFileSpec;
		string											m_zaldanoFileSpec;
		bool											m_bAlreadySuccessfullyDecompressed;

		RalteVan.ProductOrientation m_orientation;
		bool									  m_bNeedToSetupForExport;
		string									  m_ZaldanoProdExportPath;

		public ZaldanoProductInformationHelper(IRow digiSpecProductRecord, ILoggingHelper logger)
		{
			Logger = logger;
			m_DigiSpecProductRecord = digiSpecProductRecord;
			try
			{
				// Fields set before an exception keep their values, so properties can be partly
				// populated while IsOk is false.
				m_bIsOk = populateInformation(digiSpecProductRecord);
			}
			catch (Exception e)
			{
				m_bIsOk = false;
				Logger.LogErr("Exception trying to get information from the DigiSpec product record (or one of it's product attributes).  (Exception=\"{0}\")", e.ToString());
			}
		}

		public bool IsOk {get {return m_bIsOk;}}
		public CompletionStatus CompletionStatus {get {return m_completionStatus;}}
		public string BundleProductIdentifier {get {return m_BundleProductIdentifier;}}
		public string RealDestination { get { return m_RealDestination; } }
		public string RealBundleGroupId { get { return m_RealBundleGroupId; } }
		public int RealServiceLevel { get { return m_nRealServiceLevel; } }
		public int NumberOfCopies {get {return m_nNumberOfCopies;}}
		public int TotalNumberOfPages {get {return m_nTotalNumberOfPages;}}
		public int NumberOfAdditionalPages {get {return m_nNumberOfAdditionalPages;}}
		public string PageProductIdentifier {get {return m_PageProductIdentifier;}}
		public string AdditionalPageProductIdentifier {get {return m_AdditionalPageProductIdentifier;}}
		public string OrderLineId {get {return m_OrderLineId;}}
		public string[] Modifiers {get {return m_Modifiers;}}
		public int MultiPageGroupNumber {get {return m_nMultiPageGroupNumber;}}
		public string ZaldanoFolderSpec {get {return m_ZaldanoFolderSpec;}}
		public string PagesPDFFileSpec { get { return m_pagesPDFFileSpec; } }
		public string DigiSpecProductRecordId { get { return m_digiSpecProductRecordId; } }
		public int AssetCount { get { return m_nAssetCount; } set { m_nAssetCount = value; } }

		public RalteVan.ProductOrientation Orientation {get {return m_orientation;}}
		public bool NeedToSetupForExport { get { return m_bNeedToSetupForExport; } }
		public string ZaldanoProdExportPath { get { return m_ZaldanoProdExportPath; } }

		/// <summary>
		/// Private helper to get the information from the digiSpecProductRecord (and any 
		/// product attributes that might have been populated for that record).
		/// </summary>
		private bool populateInformation(IRow digiSpecProductRecord)
		{
			bool bIsOk = true;

			// A direct cast, so a null or non-enum column value throws here, and the constructor's
			// catch turns that into IsOk false.
			m_completionStatus = (CompletionStatus)digiSpecProductRecord["CompletionStatus"];
			m_bAlreadySuccessfullyDecompressed = (m_completionStatus == CompletionStatus.CompletedSuccessfully);

			// The attribute rows are fetched once here. ErrorInfo rows added later by
			// AddInfoToProduct are not in this array and are never read back into fields.
			IRowCollection productAttributeRows = digiSpecProductRecord.GetChild("ProductAttributeCollection") as IRowCollection;
			IRow[] rows = productAttributeRows.GetRows(true);

			// Each matching row overwrites its field, so when an attribute name appears twice the
			// last row returned wins. Unknown names are ignored.
			foreach(IRow row in rows)
			{
				string attributeName = row["AttributeName"] as string;
				string attributeValue = row["AttributeValue"] as string;
				switch(attributeName)
				{
					case "BundleProductIdentifier":
						m_BundleProductIdentifier = attributeValue;
						break;
					case "RealDestination":
						m_RealDestination = attributeValue;
						break;
					case "RealBundleGroupId":
						m_RealBundleGroupId = attributeValue;
						break;
					case "RealServiceLevel":
						// Convert.ToInt32 returns 0 for a null string and throws FormatException
						// for non-numeric text, which the constructor catches.
						m_nRealServiceLevel = Convert.ToInt32(attributeValue);
						break;
					case "TotalNumberOfPages":
						m_nTotalNumberOfPages = Convert.ToInt32(attributeValue);
						break;
					case "NumberOfAdditionalPages":
						m_nNumberOfAdditionalPages = Convert.ToInt32(attributeValue);
						break;
					case "PageProductIdentifier":
						m_PageProductIdentifier = attributeValue;
						break;
					case "AdditionalPageProductIdentifier":
						m_AdditionalPageProductIdentifier = attributeValue;
						break;
					case "OrderLineId":
						m_OrderLineId = attributeValue;
						break;
					case "Orientation":
						// The comparison ignores case, so "Portrait" or "LANDSCAPE" both match.
						// Any other value, including null, gives Unknown.
						if(string.Compare(attributeValue, "portrait", true) == 0)
							m_orientation = RalteVan.ProductOrientation.Portrait;
						else
						{
							if(string.Compare(attributeValue, "landscape", true) == 0)
								m_orientation = RalteVan.ProductOrientation.Landscape;
							else
								m_orientation = RalteVan.ProductOrientation.Unknown;
						}
						break;
					case "ZaldanoProdExportPath":
						m_ZaldanoProdExportPath = attributeValue;
						// Export setup is needed only when the path is non-empty. For example, an
						// attribute present with an empty value leaves the flag false.
						m_bNeedToSetupForExport = !string.IsNullOrEmpty(m_ZaldanoProdExportPath);
						break;
					default:
						break;
				}
			}

			//Assign product identifier
			m_digiSpecProductRecordId = digiSpecProductRecord["ProductId"].ToString();

			// Handle the "unattributed" values
			m_nNumberOfCopies = System.Convert.ToInt32(digiSpecProductRecord["NumberOfCopies"]);
			// GetNextMultiPageGroupNumber returns 1 on every call, so every helper reports group
			// number 1.
			m_nMultiPageGroupNumber = GetNextMultiPageGroupNumber();

			IRowCollection modifierCollection = digiSpecProductRecord.GetChild("ModifierCollection", false) as IRowCollection;
			IRow[] modifierRows = modifierCollection.GetRows(true);

			// The array has one slot per modifier row, in the order GetRows returned them. A
			// ModifierItemName that is not a string leaves null in its slot.
			m_Modifiers = new string[modifierRows.Length];
			int i;
			for(i = 0; i < modifierRows.Length; i++)
			{
				m_Modifiers[i] = modifierRows[i]["ModifierItemName"] as string;
			}

			m_ZaldanoFolderSpec = PathAccessor.Qualify(digiSpecProductRecord["SpecFileName"] as string);
			string[] zaldanoPDFFileNames;
			// A configured key overrides the default list. Its value names, not its values, are
			// the file names tried, in the order returned.
			if (Cfg.KeyExists(@"RpOrderMassagerWorker\ZaldanoPdfFileNames"))
			{
				zaldanoPDFFileNames = Cfg.GetValueNames(@"RpOrderMassagerWorker\ZaldanoPdfFileNames");
			}
			else
			{
				zaldanoPDFFileNames = new string[] { "Pages.pdf", "Pdf.pdf" };
			}
			m_pagesPDFFileSpec = null;
			if (m_ZaldanoFolderSpec != null && m_ZaldanoFolderSpec.Length > 0 && System.IO.Directory.Exists(m_ZaldanoFolderSpec))
			{
				// The first name found in the folder wins. With the defaults, a folder holding
				// both Pages.pdf and Pdf.pdf uses Pages.pdf.
				foreach (string pdfFileName in zaldanoPDFFileNames)
				{
					if (System.IO.File.Exists(m_ZaldanoFolderSpec + @"\" + pdfFileName))
					{
						m_pagesPDFFileSpec = m_ZaldanoFolderSpec + @"\" + pdfFileName;
						break;
					}
				}
				if (m_pagesPDFFileSpec == null)
				{
					AddInfoToProduct(string.Format("No pdf file found in directory: {0}", m_ZaldanoFolderSpec), true);
					bIsOk = false;
				}
			}
			else
			{
				// The branches record which condition failed: null, empty, or a path with no
				// existing directory.
				if (m_ZaldanoFolderSpec == null)
					AddInfoToProduct("Zaldano folder spec is null", true);
				else if (m_ZaldanoFolderSpec.Length == 0)
					AddInfoToProduct("Zaldano folder spec is empty", true);
				else
					AddInfoToProduct(string.Format("Zaldano folder spec not found ({0})", m_ZaldanoFolderSpec), true);
				bIsOk = false;
			}
			return bIsOk;
		}

		/// <summary>
		/// Add a product attribute to the specified product.  
		/// </summary>
		public bool AddInfoToProduct(string errorString, bool bErrorInfo = true)
		{
			// Appends one new row to the record's attribute collection and saves it with Update.
			// bErrorInfo chooses between the names ErrorInfo and Info.
			bool bRetVal = true;
			try
			{
				IRowCollection productAttributeRows = m_DigiSpecProductRecord.GetChild("ProductAttributeCollection") as IRowCollection;
				IRow newProductAttributeRow = productAttributeRows.AddRow();
				if (bErrorInfo)
				{
					newProductAttributeRow["AttributeName"] = "ErrorInfo";
				}
				else
				{
					newProductAttributeRow["AttributeName"] = "Info";
				}
				// DI 12654 - don't write more than 256 chars to that db col or crash a server
				newProductAttributeRow["AttributeValue"] = (errorString.Length > 256) ? errorString.Substring(0, 255) : errorString;
				productAttributeRows.Update();
			}
			catch (System.Exception exc)
			{
				bRetVal = false;
				Logger.LogErr("Exception trying to add \"ErrorInfo\" product attribute.  (errorString=\"{0}\") (Exception=\"{1}\")",
					errorString, exc.ToString());
			}
			return bRetVal;
		}

		/// <summary>
		/// Consults no counter or state and always gives 1.
		/// </summary>
		private int GetNextMultiPageGroupNumber()
		{
			return 1;
		}
	}
}
