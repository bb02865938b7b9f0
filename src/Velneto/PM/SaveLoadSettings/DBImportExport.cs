using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.SaveLoadSettings
{


    #region DBImportExport Class

    /// <summary>
    /// encapsulates the entire operation to import of export a SettingItem
    /// </summary>
    public class DBImportExport : ISettings, ISettingsImport, ISettingsExport
    {
        protected LoggingHelper _log;
        string[] validKeys = { "LabPrintProducts", "LabProductCodes", "Pricing" };

        public DBImportExport()
        {
            _log = new LoggingHelper("DBImportExport");
        }


        #region ISettingsImport Members

        public virtual System.Xml.XmlDocument ImportConfig(string filename, SettingType setting)
        {
            // Merge the setting indicated by the current xpath with the data
            _log.LogInfo("Merging " + setting.Name + "...");
            // Get the version from the backup file so we can determine if we should import it or not
            string version = "1.0";
            XmlNode tempVersion = RemoveNodeFromFile(filename, "SaveSettingsVersion");
            if (tempVersion != null)
            {
                version = tempVersion.InnerText;
            }
            
            try
            {
                // We called are only going to merge a certain settingitems if the filename's version is above the SetingType
                if (double.Parse(version) >= double.Parse(setting.Version))
                {
                    IBOFactory factory = new BOFactory();
                    MergeBODataSpec[] mergeSpec = new MergeBODataSpec[1];

                    mergeSpec[0].m_collectionName = setting.Collection;
                    mergeSpec[0].m_fieldUpdateList = setting.Value.Split(',');
                    mergeSpec[0].m_filter = setting.Filter; // used for partial restore
                    mergeSpec[0].m_matchingFieldList = setting.Key.Split(',');
                    mergeSpec[0].m_mergeMissingRows = false; // create rows if no match there
                    mergeSpec[0].m_mergeMultiRowMatches = true; // update multiple matching rows
                    mergeSpec[0].m_mergeSingleRowMatches = true; // update single matching row

                    OverrideSettings(filename, setting, ref mergeSpec[0]);

                    // because we are removing rows base on the filter - make sure we have good filter settings!
                    if (IsDataValid(ref mergeSpec[0]))
                    {
                        factory.MergeBOData(filename, mergeSpec);
                        _log.LogInfo("Merged " + setting.Name + " successfully");
                    }
                    else
                    {
                        _log.LogWarn("Did not merge settings group. Verification of Data faild");
                    }
                }
                else
                {
                    _log.LogInfo("Could not import setting: " + setting.Name + " because the file's version is lower than the setting");
                }
            }
            catch (Exception err)
            {
                _log.LogWarn("Exception Thrown while trying to Import " + setting.Name + " " + err.Message);
            }
            if (tempVersion != null)
            {
                // Put the version back so the backup file stays intact
                XmlDocument restoredFile = new XmlDocument();
                restoredFile.Load(filename);
                restoredFile.DocumentElement.AppendChild(CreateNode(restoredFile, "SaveSettingsVersion", tempVersion.InnerText));
                restoredFile.Save(filename);
            }
            return null;
        }

        /// <summary>
        /// Returns the node that was removed from the file specified
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="NodeName"></param>
        /// <returns></returns>
        XmlNode RemoveNodeFromFile(string filename, string NodeName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(filename);
            XmlNode node = RemoveNode(xmlDoc, NodeName);
            xmlDoc.Save(filename);
            return node;
        }

        /// <summary>
        /// returns the latest Node removed
        /// </summary>
        /// <param name="exportFile"></param>
        /// <param name="NodeName"></param>
        /// <returns></returns>
        XmlNode RemoveNode(XmlDocument exportFile, string NodeName)
        {
            //look for the current xPath 
            XmlNodeList nList = exportFile.DocumentElement.SelectNodes(NodeName);
            //if the node exists
            foreach (XmlNode currNode in nList)
            {
                exportFile.DocumentElement.RemoveChild(currNode);
            }
            if (nList.Count == 0)
            {
                return null;
            }
            return nList.Item(nList.Count - 1);
        }

        /// <summary>
        /// do any overriding of the merge specification that you want.
        /// This is called prior to setting group being merged
        /// </summary>
        /// <param name="filename">file that contains the import setting group</param>
        /// <param name="setting">current setting group being merged</param>
        /// <param name="spec">current default merge specification</param>
        public virtual void OverrideSettings(string filename, SettingType setting, ref MergeBODataSpec spec)
        {
            if ((setting.Option != null) && (setting.Option == "MergeMissingRows"))
            {
                spec.m_mergeMissingRows = true;
            }
        }

        /// <summary>
        /// Verfiy the merge data is valid.  Can be overriwritted by subclasses
        /// </summary>
        /// <param name="spec">current combined mergedSpec</param>
        /// <returns>true if data is vallid</returns>
        protected virtual bool IsDataValid(ref MergeBODataSpec spec)
        {
            bool vallid = true;
            string[] fieldUpdateList = spec.m_fieldUpdateList;
            if ((fieldUpdateList == null) || (fieldUpdateList.Length == 0))
                vallid = false;
            return vallid;
        }
        #endregion

        #region ISettingsExport Members

        public virtual System.Xml.XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
        {
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            IBOFactory factory = new BOFactory();
            string[] collectionListToBackup = { settingToBeSaved.Collection };
            string outputFilename = System.IO.Path.Combine(PathAccessor.Qualify(dir), settingToBeSaved.Name + ".xml");

            factory.BackupBOData(outputFilename, collectionListToBackup);

            // Add the version number
            XmlDocument exportFile = new XmlDocument();
            exportFile.Load(outputFilename);
            exportFile.DocumentElement.AppendChild(CreateNode(exportFile, "SaveSettingsVersion", settingToBeSaved.Version));
            exportFile.Save(outputFilename);
            return null;
        }

        XmlElement CreateNode(XmlDocument exportFile, string NodeName, string NodeVal)
        {
            XmlElement newNode = exportFile.CreateElement(NodeName);
            newNode.InnerText = NodeVal;
            return newNode;
        }

        #endregion
    }
    #endregion

    #region UPCOverrideImportExport Class

    /// <summary>
    /// Only imports UPCOverrides in 4.8 or later version.  I will merge UPCOverride if both the Export and Import are
    /// running 4.8 or above
    /// If the DLX version is 4.8 or higher, but the export xml file does not contain the UPCOveride 
    /// version the UPCOverride will not be merged because i do not want to create a bunch of SKUS = EMPTY STRING
    /// </summary>
    public class UPCOverrideImportExport : DBImportExport
    {
        LoggingHelper _log;
        public UPCOverrideImportExport()
        {
            _log = new LoggingHelper("UPCOverrideImportExport");
        }

        /// <summary>
        /// Only imports UPCOverrides in 4.8 or later version
        /// If we are at version 4.8 or above and the UPC Override is less than 4.8 we do not need to merge the UPCOverride
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="setting"></param>
        /// <param name="spec"></param>
        public override void OverrideSettings(string filename, SettingType setting, ref MergeBODataSpec spec)
        {
            IBOFactory factory = new BOFactory();
            double ImportVer = double.Parse(factory.GetVersionDataFromBackupFile(filename)[setting.Collection].ToString());
            double Ver = double.Parse(factory.GetVersionDataFromDataStore()[setting.Collection].ToString());
            
            //if they are the same version just Merge as normal
            if (ImportVer == Ver)
                return;
            // we do not merge a higher version into a lower version
            if (ImportVer > Ver)
            {
                spec.m_fieldUpdateList = null;
                return;
            }
            // we want to see if we want to merge a lower version into the higher version
            // then we take out merged UPCOverrides
            if (ImportVer < 3.0)
            {
                ArrayList updateFields = new ArrayList(spec.m_fieldUpdateList);
                updateFields.Remove("UPCOverride");
                spec.m_fieldUpdateList = new string[updateFields.Count];
                updateFields.CopyTo(spec.m_fieldUpdateList);
            }
        }
    }
    #endregion

    #region IncomingProductMapImportExport

    public class IncomingProductMapImportExport : ISettings, ISettingsImport, ISettingsExport
    {
        protected LoggingHelper _log = new LoggingHelper();
        private IBOFactory mFactory = new BOFactory();
        static private string _defaultConnectStringTemplate = 
            "Initial Catalog=DLX;Data Source={0};Integrated Security=SSPI";
        static private string _defaultLocalConnectStringTemplate =
            "Initial Catalog=DLX;Data Source={0};Integrated Security=SSPI";

        #region ISettingsImport Members

        virtual public XmlDocument ImportConfig(string dir, SettingType settingToBeSaved)
        {
            string tableFileName = Path.Combine(PathAccessor.Qualify(dir));
            DataSet IPMDataSet = ImportTable(tableFileName);

            if (IPMDataSet != null)
            {
                ImportIncomingProductMap(IPMDataSet);
            }
            return null;
        }

        /// <summary>
        /// Imports a table from an xml file into a dataset that 
        /// can later be processed and stored in the DB
        /// </summary>
        /// <param name="tableFileName"></param>
        /// <returns></returns>
        private DataSet ImportTable(string tableFileName)
        {
            DataSet dataSet = null;

            try
            {
                if (System.IO.File.Exists(tableFileName))
                {
                    dataSet = new DataSet();
                    dataSet.ReadXml(tableFileName);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ImportTable: {0}", ex.Message);
                dataSet = null;
            }

            return dataSet;
        }

        /// <summary>
        /// Restores the HUB IncomingProductMap in DB with records from the dataflow file
        /// </summary>
        /// <param name="data"></param>
        private void ImportIncomingProductMap(DataSet data)
        {
            try
            {
                // First Delete the DB records that were created in HUB as the import will not include sites that could not get HUB config
                PurgeIncomingProductMapRecords();
                IRowCollection IPMOriginal = mFactory.GetBO("IncomingProductMapCollection") as IRowCollection;

                if (data.Tables.Count > 0)
                {
                    foreach (DataRow row in data.Tables[0].Rows)
                    {
                        IRow newRow = IPMOriginal.AddRow();

                        newRow["externalProductName"] = row["externalProductName"];
                        newRow["originator"] = "HUB";
                        newRow["productIdentifier"] = row["productIdentifier"];
                        newRow["contentType"] = row["contentType"];
                        newRow["enabled"] = row["enabled"];
                        newRow["serviceLevel"] = row["serviceLevel"];
                        newRow["mediasurface"] = row["mediasurface"];
                        newRow["hasBorder"] = row["hasBorder"];
                        newRow["available"] = row["available"];
                        
                        newRow.Update();
                    }
                }
                else
                {
                    _log.LogErr("ImportIncomingProductMap: Empty DataSet");
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ImportIncomingProductMap: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Purges all HUB records from the IncomingProductMap
        /// </summary>
        private void PurgeIncomingProductMapRecords()
        {
            try
            {
                IRowCollection IPMOriginal = mFactory.GetBO("IncomingProductMapCollection") as IRowCollection;
                IRow[] rowsToDelete = IPMOriginal.GetRows(true, "Originator = 'HUB'");
                // Delete specified rows
                foreach (IRow row in rowsToDelete)
                {
                    IPMOriginal.DeleteRow(row);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("PurgeIncomingProductMapRecords: {0}", ex.Message);
            }
        }

        #endregion

        #region ISettingsExport Members

        virtual public XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
        {
            string outputFilename = System.IO.Path.Combine(PathAccessor.Qualify(dir), settingToBeSaved.Name + ".xml");
            string filter = "WHERE " + settingToBeSaved.Filter;

            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            DataSet dataSet;

            try
            {
                if (System.IO.File.Exists(outputFilename))
                    System.IO.File.Delete(outputFilename);

                // get the machine name
                string host = System.Net.Dns.GetHostName();
                dataSet = GetTable(host, settingToBeSaved.Collection, filter);

                if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                {
                    dataSet.WriteXml(outputFilename, XmlWriteMode.WriteSchema);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Issue Exporting Incoming Product Map: {0}", ex.Message);
                return null;
            }

            if (System.IO.File.Exists(outputFilename))
            {
                // Add the version number
                XmlDocument exportFile = new XmlDocument();
                exportFile.Load(outputFilename);
                exportFile.DocumentElement.AppendChild(CreateNode(exportFile, "SaveSettingsVersion", settingToBeSaved.Version));
                exportFile.Save(outputFilename);
            }
            else
            {
                _log.LogErr("Export Incoming Product Map has no entries for HUB");
            }
            
            return null;
        }

        private XmlElement CreateNode(XmlDocument exportFile, string NodeName, string NodeVal)
        {
            XmlElement newNode = exportFile.CreateElement(NodeName);
            newNode.InnerText = NodeVal;
            return newNode;
        }

        /// <summary>
        /// Creates the DataSet and then populates it with the table from the SQL server
        /// </summary>
        /// <param name="host"></param>
        /// <param name="tableName"></param>
        /// <param name="wherePhrase"></param>
        /// <returns></returns>
        DataSet GetTable(string host, string tableName, string wherePhrase)
        {
            DataSet dataSet = new DataSet(); //our dataset to work with
            try
            {
                string connectStringTemplate = (host == "local") ? _defaultLocalConnectStringTemplate : _defaultConnectStringTemplate;
                SqlConnection conn = new SqlConnection(String.Format(connectStringTemplate, host));

                // Used square brackets around the table name to prevent errors due to keywords used as column/table names
                string quotedTableName = (tableName ?? string.Empty).Replace("]", "]]");
                SqlCommand cmd = new SqlCommand("SELECT * FROM [" + quotedTableName + "]" + wherePhrase, conn);

                SqlDataAdapter sda = new SqlDataAdapter();
                sda.SelectCommand = cmd;
                sda.Fill(dataSet, tableName);
            }
            catch (Exception ex)
            {
                _log.LogErr("GetTable: {0}", ex.Message);
            }
            return dataSet;
        }
        #endregion
    }
    #endregion

    #region ProductBundleImportExport Class

    public class ProductBundleImportExport : DBImportExport
    {
        LoggingHelper _log;
        public ProductBundleImportExport()
        {
            _log = new LoggingHelper("ProductBundleImportExport");
        }

        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            IBOFactory factory = new BOFactory();
            IRowCollection prdBndl = (IRowCollection)factory.GetBO("ProductBundleCollection", true);

            //mark all old records latest=0 and datimedied=DateTime.Now
            IRow[] oldrows = prdBndl.GetRows(true, "[latest]=1");
            for (int i = 0; i < oldrows.Length; i++)
            {
                oldrows[i]["latest"] = 0;
                oldrows[i]["datetimedied"] = DateTime.Now;
            }
            prdBndl.Update();
            prdBndl.Dispose();

            //do the import
            XmlDocument success = base.ImportConfig(filename, setting);

            //mark all new records latest=1 and datetimecreated=DateTime.Now
            prdBndl = (IRowCollection)factory.GetBO("ProductBundleCollection", true);
            foreach (IRow row in prdBndl.GetRows(true, "[latest]=1"))
                row["datetimecreated"] = DateTime.Now;
            prdBndl.Update();
            prdBndl.Dispose();
            
            return success;
        }

        public override void OverrideSettings(string filename, SettingType setting, ref MergeBODataSpec spec)
        {
            spec.m_mergeMissingRows = true;
        }
    }
    #endregion

    #region FulfilledLocationImportExport Class

    public class FulfilledLocationImportExport : DBImportExport
    {
        public FulfilledLocationImportExport()
        {
            _log = new LoggingHelper("FulfilledLocationImportExport");
        }

        public override void OverrideSettings(string filename, SettingType setting, ref MergeBODataSpec spec)
        {
            spec.m_mergeMissingRows = true;
        }

        // This code to have only Rows that correspond to the destinations currently enabled in devices.ini tables.
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            IBOFactory factory = new BOFactory();
            IRowCollection FulfilledLocations = (IRowCollection)factory.GetBO("FulfilledLocationCollection", true);

            FulfilledLocations.GetRows(true);

            FulfilledLocations.DeleteRows();
            FulfilledLocations.Update();
            FulfilledLocations.Dispose();

            XmlDocument success = base.ImportConfig(filename, setting);

            FulfilledLocations = (IRowCollection)factory.GetBO("FulfilledLocationCollection", true);

            //set servicelevel to default if it is null as a result it paste
            IRow[] rows = FulfilledLocations.GetRows(true, "[servicelevel] is NULL");
            _log.LogInfo("{0} rows in FulfilledLocation had NULL servicelevel, changing them to servicelevel 1", rows.Length);
            foreach (IRow row in rows)
            {
                row["servicelevel"] = 1;
            }
            FulfilledLocations.Update();

            // start delete out the incorrect rows
            StringCollection destinations;
            if (DestinationMgr.Mgr.DestinationEnabled(out destinations))
            {
                rows = FulfilledLocations.GetRows(true);
                foreach (IRow row in rows)
                {
                    String destination = (String)row["destination"];
                    if (!destinations.Contains(destination))
                    {
                        FulfilledLocations.DeleteRow(row);
                    }
                }
            }
            FulfilledLocations.Update();
            FulfilledLocations.Dispose();

            return success;
        }
    }
    #endregion

    #region PrintGateDBImportExport Class
    class PrintGateDBImportExport : DBImportExport
    {
        private IBOFactory ifactory;
        private IRowCollection productDestinationPropertyCollection;
        private IRowCollection sharedDeviceTable;

        string possibleGateDestinationsFilename = "GateDestinations.txt";

        public PrintGateDBImportExport()
        {
            _log = new LoggingHelper("PrintGateDBImportExport");
        }

        /// <summary>
        /// this takes the possible GateDestination string and then updates the default ProductDestination.
        /// This way the import/export is not tied to the Export Machines config
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            ifactory = new BOFactory();
            productDestinationPropertyCollection = (IRowCollection)ifactory.GetBO("ProductDestinationPropertyCollection", true);
                        
            string directory = Path.GetDirectoryName(filename);
            string gateDestinationsPath = Path.Combine(directory,possibleGateDestinationsFilename);
            StreamReader sr = File.Exists(gateDestinationsPath) ? File.OpenText(gateDestinationsPath) : null;

            _log.LogInfo("Importing Print Gate Settings... Getting the system into a pristine state");

            //go through and add all the disable gates back in
            string possibleGateDestinations = (sr != null) ? sr.ReadLine() : null;
            string[] possibleGateDestinationsArray = (possibleGateDestinations != null) ? possibleGateDestinations.Split(',') : new string[0];

            StringBuilder deleteQuery = new StringBuilder("(");
            for (int i = 0; i < possibleGateDestinationsArray.Length; i++)
            {
                string prdRecipe = string.Format("{0}{1}", "DontPrintGate", possibleGateDestinationsArray[i]);
                CommonGateHelperClass.HandleAdditionalRequirements(prdRecipe);
                _log.LogInfo("Removed recipe for "+prdRecipe);
                deleteQuery.Append("Destination = '");
                deleteQuery.Append(possibleGateDestinationsArray[i].Replace("'", "''"));
                if (i < possibleGateDestinationsArray.Length - 1)
                    deleteQuery.Append("' or ");
            } 
            deleteQuery.Append("') and PropertyName='TaskSuffix' and PropertyValue='Gate'");

            IRow[] rowsToDelete = (possibleGateDestinationsArray.Length > 0) ? productDestinationPropertyCollection.GetRows(true, deleteQuery.ToString()) : new IRow[0];
            Array.ForEach(rowsToDelete, row => productDestinationPropertyCollection.DeleteRow(row));
            productDestinationPropertyCollection.Update();
            _log.LogInfo("Removed rows for possible destinations in ProductDestinationProperty");
                        
            XmlDocument success = base.ImportConfig(filename, setting);

            string[] gatedDestinations = GetGatedDestinations();

            foreach (string destination in gatedDestinations)
            {
                if (CommonGateHelperClass.IsLocalDestination(destination))
                {
                    _log.LogInfo("Found destination {0} is locally enabled and is Gated.  Will Add the recipe links", destination);
                    string prdRecipe = string.Format("{0}{1}", "PrintGate", destination);
                    CommonGateHelperClass.HandleAdditionalRequirements(prdRecipe);
                }
            }
            return success;
        }

        private string[] GetGatedDestinations()
        {
            IRow[] gates =  productDestinationPropertyCollection.GetRows(true, string.Format("PropertyName='TaskSuffix' and PropertyValue='Gate'"));
            List<string> destinationsList = new List<string>();
            if (gates.Length > 0)
            {
                foreach(IRow gate in gates)
                {
                    destinationsList.Add(gate["destination"].ToString());
                }
            }
            return destinationsList.ToArray();
        }

        /// <summary>
        /// creates a text files with all the possible destinations that could be gated
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="settingToBeSaved"></param>
        /// <returns></returns>
        public override XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
        {
            string possibleGateDestinations = Cfg.GetString(@"DestinationControl\Gating", "DeviceList");
            if (!string.IsNullOrEmpty(possibleGateDestinations))
            {
                string filename = Path.Combine(dir, possibleGateDestinationsFilename);
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                StreamWriter sw = File.CreateText(filename);
                sw.WriteLine(possibleGateDestinations);
                sw.Flush();
                sw.Close();
            }
            return base.ExportConfig(dir, settingToBeSaved);
        }
    }
    #endregion
}
