// Stand-in for the maker's configuration COM server (EPXCONFIGLib): EpxConfig keeps the values it is given by path and gives them back; it holds no database connections to close.
namespace EPXCONFIGLib
{
    public class EpxBaseNetworkOutputRenditionEditor
    {
        public string Destination { get; set; }
        public string GetOutgoingMapForProduct(object outgoingProductMap, object productRow, string productIdentifier, string destination, bool logWarningIfNotFound) { return default; }
        public int Init(object pInterfaceCollection, string bstrComponentName, string bstrInitString) { return default; }
        public string Language { get; set; }
        public string OutputType { get; set; }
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
