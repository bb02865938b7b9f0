// Stand-in for the maker's configuration COM server (EPXCONFIGLib): EpxConfig keeps the values it is given by path and gives them back; it holds no database connections to close.
// EpxBaseNetworkOutputRenditionEditor stands for the engine's base of network output rendition editors (the EIA rendition editor derives from it):
// it takes the rendition the engine hands in, maps a product onto its outgoing product name (OutgoingProductMap), and adds the order's
// summary data; the engine that loads the editors and sends the renditions is not rebuilt.
namespace EPXCONFIGLib
{
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.PerformanceLogging;
    using EPXNETWORKOUTPUTRENDITIONLib;

    /// <summary>The results a rendition editor answers the engine.</summary>
    public enum RenditionResult
    {
        RenditionOk = 0,
        RenditionInvalid = unchecked((int)0x80070057)
    }

    /// <summary>What the engine reads of a rendition editor.</summary>
    public interface IRPRenditionEditor
    {
        string Language { get; set; }
        string Destination { get; }
        string OutputType { get; }
    }

    public class EpxBaseNetworkOutputRenditionEditor
    {
        protected ILoggingHelper m_log;
        protected PerformanceLogger m_performanceLog;
        protected string m_strCLSID;
        protected string m_strMyDestination;
        protected string m_strMyOutputType;
        protected string m_strPremiumTier;
        protected string m_strMatteTier;
        protected string m_strConfigPath;
        protected System.Array m_successfulProductIds;

        private IBOFactory m_boFactory;

        /// <summary>The business objects of this machine.</summary>
        protected IBOFactory BOFactory
        {
            get { return m_boFactory ?? (m_boFactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory()); }
        }

        public string Destination { get { return m_strMyDestination; } set { m_strMyDestination = value; } }
        public string Language { get; set; }
        public string OutputType { get { return m_strMyOutputType; } set { m_strMyOutputType = value; } }

        /// <summary>The editor's settings are at <paramref name="bstrInitString"/> in the configuration.</summary>
        public virtual int Init(object pInterfaceCollection, string bstrComponentName, string bstrInitString)
        {
            m_strConfigPath = bstrInitString;
            return (int)RenditionResult.RenditionOk;
        }

        public virtual int EditRendition(object pRendition)
        {
            return (int)RenditionResult.RenditionOk;
        }

        public virtual int EditMultipleRenditions(object pRendition, out object pvarRenditions)
        {
            pvarRenditions = new object[] { pRendition };
            return (int)RenditionResult.RenditionOk;
        }

        /// <summary>The outgoing map key carries the product's media surface ("product|surface") before the plain product.</summary>
        protected virtual bool IncludeMediaAndTier { get { return false; } }

        /// <summary>
        /// The name <paramref name="destination"/> knows the product by (OutgoingProductMap ExternalProductName); the product
        /// identifier itself when the map has none.
        /// </summary>
        public virtual string GetOutgoingMapForProduct(IRowCollectionBase outgoingProductMap, IRow productRow, string productIdentifier, string destination, bool logWarningIfNotFound)
        {
            if (outgoingProductMap == null || string.IsNullOrEmpty(productIdentifier))
                return productIdentifier;
            System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
            object surface = productRow == null ? null : productRow["mediaSurface"];
            if (IncludeMediaAndTier && surface != null && !(surface is System.DBNull))
                keys.Add(productIdentifier + "|" + surface);
            keys.Add(productIdentifier);
            foreach (string key in keys)
            {
                IRow[] rows = outgoingProductMap.GetRows(true, "Destination='" + (destination ?? "").Replace("'", "''") + "' AND ProductIdentifier='" + key.Replace("'", "''") + "'");
                if (rows != null && rows.Length > 0 && rows[0]["ExternalProductName"] is string)
                    return (string)rows[0]["ExternalProductName"];
            }
            if (logWarningIfNotFound && m_log != null)
                m_log.LogWarn("No outgoing product map for product \"{0}\" at destination \"{1}\"", productIdentifier, destination);
            return productIdentifier;
        }

        /// <summary>The network output rendition the engine handed in.</summary>
        protected int GetRendition(object pRendition, ref IEpxNetworkOutputOrderRendition rendition)
        {
            rendition = pRendition as IEpxNetworkOutputOrderRendition;
            if (rendition == null)
            {
                if (m_log != null)
                    m_log.LogErr("The rendition handed in is no network output order rendition.");
                return (int)RenditionResult.RenditionInvalid;
            }
            return (int)RenditionResult.RenditionOk;
        }

        /// <summary>A copy of the rendition for one more output (the rendition itself when it can't be copied).</summary>
        protected IEpxNetworkOutputOrderRendition CloneNewRendition(object pRendition)
        {
            System.ICloneable cloneable = pRendition as System.ICloneable;
            return (cloneable != null ? cloneable.Clone() : pRendition) as IEpxNetworkOutputOrderRendition;
        }

        /// <summary>The order summary (COS) data of the rendition's order and the preview files of its products.</summary>
        protected int CreateCOSData(IEpxNetworkOutputOrderRendition rendition, string application, int maxCopies, ref string[] previewFileNames,
            ref COSDATALib.COSOrderClass cosOrder, bool reversePhotoBookPrintOrder)
        {
            if (rendition == null)
                return (int)RenditionResult.RenditionInvalid;
            cosOrder = new COSDATALib.COSOrderClass();
            previewFileNames = rendition.Filenames ?? new string[0];
            if (reversePhotoBookPrintOrder)
                System.Array.Reverse(previewFileNames);
            return (int)RenditionResult.RenditionOk;
        }

        /// <summary>The version 1.1 values of the generic info: the order and lab order IDs and the destination.</summary>
        protected void AddV11Info(IEpxNetworkOutputOrderRendition rendition, EKCGENERICINFOLib.EKCGenericInfoClass info)
        {
            info.SetValue("OrderId", rendition.OrderId);
            info.SetValue("LabOrderId", rendition.LabOrderId);
            info.SetValue("Destination", Destination);
        }
    }
    // the configuration: values by path, kept as they are set; a path never set answers null
    public class EpxConfig
    {
        private readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);

        public string Root { get; set; }

        public void AddDataItem(string dataItemName, object scope, object defaultValue)
        {
            if (!values.ContainsKey(dataItemName)) values[dataItemName] = defaultValue;
        }

        public bool DataItemExists(string dataItemName)
        {
            return values.ContainsKey(dataItemName);
        }

        public object GetValue(string strSection)
        {
            object v;
            return values.TryGetValue(strSection, out v) ? v : null;
        }

        public void SetValue(string strSection, object value)
        {
            values[strSection] = value;
        }
    }
    public class EpxConfigClass : global::EPXCONFIGLib.EpxConfig, global::EPXCONFIGLib.IEpxConfig, global::EPXCONFIGLib.IEpxConfigGoByeBye, global::EPXCONFIGLib.IEpxConfigMaintenance
    {
        public void CloseAllDatabaseConnectionsImmediately() { }
    }
    public enum EpxConfigItemScope { EpxConfigItemScope_Machine }
    public interface IEpxConfig
    {
        object GetValue(string strSection);
    }
    public interface IEpxConfigGoByeBye
    {
        void CloseAllDatabaseConnectionsImmediately();
    }
    public interface IEpxConfigMaintenance
    {
        bool DataItemExists(string p0);
    }
    public interface IEpxLogicalPrinterBlockInfo2
    {
        object GetLPNamesThatHaveAtLeastOnePrinterForDestination(string dest);
    }
    public interface IEpxPrinterCalibration2
    {
        bool InMaintenanceMode(string p0);
    }
}
