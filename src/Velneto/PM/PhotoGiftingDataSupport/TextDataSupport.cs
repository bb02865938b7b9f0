using System;
using System.IO;
using System.Text;
using System.Data;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.PhotoGiftingDataSupport
{
    #region  APPTEXTXML

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Text
    {
        private TextKey[] keyField;

        private string versionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Key")]
        public TextKey[] Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TextKey
    {

        private TextKeyLanguages[] languagesField;

        private string nameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Languages", IsNullable = false)]
        public TextKeyLanguages[] Languages
        {
            get
            {
                return this.languagesField;
            }
            set
            {
                this.languagesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TextKeyLanguages
    {
        private string valueField;

        private string nameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }
    #endregion

    #region BOFACTORY
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProductData
    {

        private ProductDataKey[] keyField;

        private string versionField;

        public ProductData() {
            this.versionField = "1.0";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Key")]
        public ProductDataKey[] Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProductDataKey
    {

        private string codeField;

        private string uINameField;

        private float mainHoleWidthField;

        private string productIdentifierField;

        private float pageWidthField;

        private float pageHeightField;

        private float mainHoleHeightField;

        private object orientationField;

        private int resolutionField;

        private int numImagesField;

        private string uPCField;

        private int productFamilyField;

        private bool isBorderableField;

        private string boFactoryIDField;

        private string destinationField;

        private int flagsField;

        private string productUsageField;

        private string specFileNameField;

        private bool isVelnetoInstalledField;

        private int cdtypeField;

        private int panSizeField;

        private string gusOutputTypeField;

        private string pLUField;

        private bool isIPlayoutField;

        private bool ispackageField;

        private bool isHiddenField;

        private bool isEnabledField;

        private bool isServicePrintField;

        private bool isVirtualField;

        private bool isOverspillField;

        private int pARField;

        private int imageHoleCountField;

        private int textHoleCountField;

        private int consumerTextHoleCountField;

        private int logoHoleCountField;

        private string inserterCLSIDField;

        private string fileOutputSizeMarkerField;

        private string containerCLSIDField;

        private string renditionCLSIDField;

        private string exportCLSIDField;

        private string exportFileFormatField;

        private string usageUINameField;

        private string languageField;

        private int priceField;

        private int sortOrderField;

        private string fulfillerField;

        private string descriptionField;

        private string code128Field;

        private string eAN13Field;

        private string iTFField;

        private int timeField;

        private string previewCTSField;

        private string nameField;

        public ProductDataKey() {
            this.numImagesField = 1;
            this.uPCField = "0";
            this.productFamilyField = 26;
            this.isBorderableField = true;
            this.flagsField = 4;
            this.isVelnetoInstalledField = false;
            this.cdtypeField = 0;
            this.panSizeField = 0;
            this.gusOutputTypeField = "null";
            this.pLUField = "null";
            this.isIPlayoutField = false;
            this.ispackageField = false;
            this.isHiddenField = false;
            this.isEnabledField = true;
            this.isServicePrintField = false;
            this.isVirtualField = false;
            this.isOverspillField = false;
            this.pARField = 1;
            this.imageHoleCountField = 1;
            this.textHoleCountField = 0;
            this.consumerTextHoleCountField = 0;
            this.logoHoleCountField = 0;
            this.inserterCLSIDField = "null";
            this.fileOutputSizeMarkerField = "null";
            this.containerCLSIDField = "null";
            this.renditionCLSIDField = "null";
            this.exportCLSIDField = "null";
            this.exportFileFormatField = "jpg";
            this.usageUINameField = "null";
            this.languageField = "null";
            this.priceField = 0;
            this.code128Field = "0";
            this.eAN13Field = "0";
            this.iTFField = "0";
            this.timeField = 0;
        }

        /// <remarks/>
        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        /// <remarks/>
        public string UIName
        {
            get
            {
                return this.uINameField;
            }
            set
            {
                this.uINameField = value;
            }
        }

        /// <remarks/>
        public float MainHoleWidth
        {
            get
            {
                return this.mainHoleWidthField;
            }
            set
            {
                this.mainHoleWidthField = value;
            }
        }

        /// <remarks/>
        public string ProductIdentifier
        {
            get
            {
                return this.productIdentifierField;
            }
            set
            {
                this.productIdentifierField = value;
            }
        }

        /// <remarks/>
        public float PageWidth
        {
            get
            {
                return this.pageWidthField;
            }
            set
            {
                this.pageWidthField = value;
            }
        }

        /// <remarks/>
        public float PageHeight
        {
            get
            {
                return this.pageHeightField;
            }
            set
            {
                this.pageHeightField = value;
            }
        }

        /// <remarks/>
        public float MainHoleHeight
        {
            get
            {
                return this.mainHoleHeightField;
            }
            set
            {
                this.mainHoleHeightField = value;
            }
        }

        /// <remarks/>
        public object Orientation
        {
            get
            {
                return this.orientationField;
            }
            set
            {
                this.orientationField = value;
            }
        }

        /// <remarks/>
        public int Resolution
        {
            get
            {
                return this.resolutionField;
            }
            set
            {
                this.resolutionField = value;
            }
        }

        /// <remarks/>
        public int NumImages
        {
            get
            {
                return this.numImagesField;
            }
            set
            {
                this.numImagesField = value;
            }
        }

        /// <remarks/>
        public string UPC
        {
            get
            {
                return this.uPCField;
            }
            set
            {
                this.uPCField = value;
            }
        }

        /// <remarks/>
        public int ProductFamily
        {
            get
            {
                return this.productFamilyField;
            }
            set
            {
                this.productFamilyField = value;
            }
        }

        /// <remarks/>
        public bool isBorderable
        {
            get
            {
                return this.isBorderableField;
            }
            set
            {
                this.isBorderableField = value;
            }
        }

        /// <remarks/>
        public string BoFactoryID
        {
            get
            {
                return this.boFactoryIDField;
            }
            set
            {
                this.boFactoryIDField = value;
            }
        }

        /// <remarks/>
        public string Destination
        {
            get
            {
                return this.destinationField;
            }
            set
            {
                this.destinationField = value;
            }
        }

        /// <remarks/>
        public int Flags
        {
            get
            {
                return this.flagsField;
            }
            set
            {
                this.flagsField = value;
            }
        }

        /// <remarks/>
        public string ProductUsage
        {
            get
            {
                return this.productUsageField;
            }
            set
            {
                this.productUsageField = value;
            }
        }

        /// <remarks/>
        public string SpecFileName
        {
            get
            {
                return this.specFileNameField;
            }
            set
            {
                this.specFileNameField = value;
            }
        }

        /// <remarks/>
        public bool isVelnetoInstalled
        {
            get
            {
                return this.isVelnetoInstalledField;
            }
            set
            {
                this.isVelnetoInstalledField = value;
            }
        }

        /// <remarks/>
        public int cdtype
        {
            get
            {
                return this.cdtypeField;
            }
            set
            {
                this.cdtypeField = value;
            }
        }

        /// <remarks/>
        public int PanSize
        {
            get
            {
                return this.panSizeField;
            }
            set
            {
                this.panSizeField = value;
            }
        }

        /// <remarks/>
        public string GusOutputType
        {
            get
            {
                return this.gusOutputTypeField;
            }
            set
            {
                this.gusOutputTypeField = value;
            }
        }

        /// <remarks/>
        public string PLU
        {
            get
            {
                return this.pLUField;
            }
            set
            {
                this.pLUField = value;
            }
        }

        /// <remarks/>
        public bool isIPlayout
        {
            get
            {
                return this.isIPlayoutField;
            }
            set
            {
                this.isIPlayoutField = value;
            }
        }

        /// <remarks/>
        public bool ispackage
        {
            get
            {
                return this.ispackageField;
            }
            set
            {
                this.ispackageField = value;
            }
        }

        /// <remarks/>
        public bool isHidden
        {
            get
            {
                return this.isHiddenField;
            }
            set
            {
                this.isHiddenField = value;
            }
        }

        /// <remarks/>
        public bool isEnabled
        {
            get
            {
                return this.isEnabledField;
            }
            set
            {
                this.isEnabledField = value;
            }
        }

        /// <remarks/>
        public bool isServicePrint
        {
            get
            {
                return this.isServicePrintField;
            }
            set
            {
                this.isServicePrintField = value;
            }
        }

        /// <remarks/>
        public bool isVirtual
        {
            get
            {
                return this.isVirtualField;
            }
            set
            {
                this.isVirtualField = value;
            }
        }

        /// <remarks/>
        public bool isOverspill
        {
            get
            {
                return this.isOverspillField;
            }
            set
            {
                this.isOverspillField = value;
            }
        }

        /// <remarks/>
        public int PAR
        {
            get
            {
                return this.pARField;
            }
            set
            {
                this.pARField = value;
            }
        }

        /// <remarks/>
        public int ImageHoleCount
        {
            get
            {
                return this.imageHoleCountField;
            }
            set
            {
                this.imageHoleCountField = value;
            }
        }

        /// <remarks/>
        public int TextHoleCount
        {
            get
            {
                return this.textHoleCountField;
            }
            set
            {
                this.textHoleCountField = value;
            }
        }

        /// <remarks/>
        public int ConsumerTextHoleCount
        {
            get
            {
                return this.consumerTextHoleCountField;
            }
            set
            {
                this.consumerTextHoleCountField = value;
            }
        }

        /// <remarks/>
        public int LogoHoleCount
        {
            get
            {
                return this.logoHoleCountField;
            }
            set
            {
                this.logoHoleCountField = value;
            }
        }

        /// <remarks/>
        public string InserterCLSID
        {
            get
            {
                return this.inserterCLSIDField;
            }
            set
            {
                this.inserterCLSIDField = value;
            }
        }

        /// <remarks/>
        public string FileOutputSizeMarker
        {
            get
            {
                return this.fileOutputSizeMarkerField;
            }
            set
            {
                this.fileOutputSizeMarkerField = value;
            }
        }

        /// <remarks/>
        public string ContainerCLSID
        {
            get
            {
                return this.containerCLSIDField;
            }
            set
            {
                this.containerCLSIDField = value;
            }
        }

        /// <remarks/>
        public string RenditionCLSID
        {
            get
            {
                return this.renditionCLSIDField;
            }
            set
            {
                this.renditionCLSIDField = value;
            }
        }

        /// <remarks/>
        public string ExportCLSID
        {
            get
            {
                return this.exportCLSIDField;
            }
            set
            {
                this.exportCLSIDField = value;
            }
        }

        /// <remarks/>
        public string ExportFileFormat
        {
            get
            {
                return this.exportFileFormatField;
            }
            set
            {
                this.exportFileFormatField = value;
            }
        }

        /// <remarks/>
        public string UsageUIName
        {
            get
            {
                return this.usageUINameField;
            }
            set
            {
                this.usageUINameField = value;
            }
        }

        /// <remarks/>
        public string Language
        {
            get
            {
                return this.languageField;
            }
            set
            {
                this.languageField = value;
            }
        }

        /// <remarks/>
        public int Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
            }
        }

        /// <remarks/>
        public int SortOrder
        {
            get
            {
                return this.sortOrderField;
            }
            set
            {
                this.sortOrderField = value;
            }
        }

        /// <remarks/>
        public string Fulfiller
        {
            get
            {
                return this.fulfillerField;
            }
            set
            {
                this.fulfillerField = value;
            }
        }

        /// <remarks/>
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public string Code128
        {
            get
            {
                return this.code128Field;
            }
            set
            {
                this.code128Field = value;
            }
        }

        /// <remarks/>
        public string EAN13
        {
            get
            {
                return this.eAN13Field;
            }
            set
            {
                this.eAN13Field = value;
            }
        }

        /// <remarks/>
        public string ITF
        {
            get
            {
                return this.iTFField;
            }
            set
            {
                this.iTFField = value;
            }
        }

        /// <remarks/>
        public int Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        /// <remarks/>
        public string PreviewCTS
        {
            get
            {
                return this.previewCTSField;
            }
            set
            {
                this.previewCTSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }


    #endregion


    /// <summary>
    /// Adds and removes the application text strings in the Text Database.
    /// </summary>
    public class TextDataSupport :BaseAccessor
    {

        private string textDBfile;
        private Text textData;
        private LoggingHelper mLog;

        public TextDataSupport()
        {
            // Lets Start the Event logging.
            mLog = new LoggingHelper("TextDataSupport");

            InitializeTextStructure();

            textDBfile = PathAccessor.GetPath("apptext-database");
        }


        #region " Public Methods "


        public Text TextData
        {
            get
            {
                return textData;
            }
        }


        /// <summary>
        /// Add The Strings from apptext.xml to Text Database
        /// </summary>
        public void AddTextStringsToDatabase()
        {
            string sMsgDescription=null;

            OpenDataBase(textDBfile);

            ArrayList supportedLanguages;
            GetSupportedLanguage(textDBfile, out supportedLanguages);

            foreach (TextKey textKeyObj in textData.Key)
            {
                sMsgDescription = textKeyObj.Name;
                bool foundEnglish = false;
                foreach (TextKeyLanguages textKeyLanguageObj in textKeyObj.Languages)
                {
                    if (textKeyLanguageObj.Name.Equals("English - US"))
                    {
                        foundEnglish = true;
                        //Escape single quotes 
                        string defvalue = textKeyLanguageObj.Value;
                        string replaceWithString = "''";
                        defvalue = textKeyLanguageObj.Value.Replace("'", replaceWithString);

                        addTextToAll(defvalue, sMsgDescription, supportedLanguages);
						addTextToAll(defvalue, sMsgDescription+"_MM", supportedLanguages);

                    }
                }

                if (foundEnglish)
                {
                    foreach (TextKeyLanguages textKeyLanguageObj in textKeyObj.Languages)
                    {
                        if (!textKeyLanguageObj.Name.Equals ("English - US"))
                        {
                            //Escape single quotes 
                            string svalue = textKeyLanguageObj.Value;
                            string replaceWithString = "''";
                            svalue = textKeyLanguageObj.Value.Replace("'", replaceWithString);
                            addTextForLanguage(textKeyLanguageObj.Name, svalue, sMsgDescription);
                                addTextForLanguage(textKeyLanguageObj.Name, svalue, sMsgDescription+"_MM");
                        }
                    }
                }
                            
            }

        }
          
        /// <summary>
        /// Remove The Strings from apptext.xml from Text Database
        /// </summary>
        public void DeleteStringsFromDatabase()
        {
                 
            OpenDataBase(textDBfile);
            foreach (TextKey textKeyObj in textData.Key)
            {
               try
                   {
                      deleteTextItem(textKeyObj.Name);
					   deleteTextItem(String.Format ("{0}_MM", textKeyObj.Name));
                   }
               catch (Exception ex)
                  {
                       mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Cannot delete : " + textKeyObj.Name + ex.Message);
                }
            }

            //Closing DataBase connections
            CloseDataBase(textDBfile);
        }


        #endregion


        #region " Private Methods "


        //Reading apptext.xml file
        private void InitializeTextStructure()
        {

            string fileName = PathAccessor.GetPath("PhotoGiftingTextCatalog");
            XmlSerializer serializer = new XmlSerializer(typeof(Text));
            string qualifiedPath = PathAccessor.Qualify(fileName);
            FileStream fileStream = new FileStream(qualifiedPath, FileMode.Open, FileAccess.Read);
            XmlTextReader reader = new XmlTextReader(fileStream);
            reader.XmlResolver = null;
            textData = (Text)serializer.Deserialize(reader);
            reader.Close();
            fileStream.Close();

        }

        /// <summary>
        /// Get Supported Language list from the database
        /// </summary>
        /// <param name="databaseName"></param>
        private bool GetSupportedLanguage(string databaseName, out ArrayList list)
        {
            bool hasValue = true;
		
            //Get an empty array list to add languages
            list = new ArrayList();
		
            //SQL statement to get column names from the text table
            string sqlStatementForSupportedLang = "SELECT TOP 1 * FROM Messages";
		
            try
            {
                //Creates a empty data Table from given SQL statement.
                DataTable dt = GetDataTableFromDatabase(sqlStatementForSupportedLang);
			
                //if the data table is null then , return false.
                if (dt == null)
                {
                    return false;
                }
			
                //Every columns that are not fixed in database are languages
                //in fact, "Text Category" "Message Description" and "Protected" are fields in the DB
                //Enumerate thru the data table columns to fill the array list
                IEnumerator colList = dt.Columns.GetEnumerator ();
                while (colList.MoveNext ())
                {
                    DataColumn dc = colList.Current as DataColumn;
                    
                    if (!dc.ColumnName.Equals("Message Description") && !dc.ColumnName.Equals("Protected") && !dc.ColumnName.Equals("Text Category"))
                    {
                        list.Add(dc.ColumnName);
                    }
                }
			
                return hasValue;
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Cannot get languages : " + ex.Message);
			
                return false;
            }
        }

        /// <summary>
        /// Doubles the given quote character so the value can be placed in a SQL literal
        /// </summary>
        private static string EscapeQuote(string value, string quote)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace(quote, quote + quote);
        }

        /// <summary>
        /// Add message to message table
        /// </summary>
        /// <param name="defaultLangMessage"></param>
        private void addTextToAll(string defaultLangMessage, string MessageDes, ArrayList systemLanguages)
        {
            try
            {
                string databaseInsertSQL = "INSERT INTO [Messages] ";
			
                //Columns to insert
                StringBuilder columnSB;
			
                columnSB = new StringBuilder("([Message Description] ");
			
                //Columns to Insert
                IEnumerator supLang = systemLanguages.GetEnumerator();
                string lang;
                while (supLang.MoveNext())
                {
                    lang = supLang.Current as string;
                    columnSB.Append(",[");
                    columnSB.Append(lang);
                    columnSB.Append("]");
                }
			
                //Ending bracket for the column name
                columnSB.Append(")");
			
                //Values to insert
                StringBuilder stringBuiSB = new StringBuilder(" VALUES (\"");
                stringBuiSB.Append(EscapeQuote(MessageDes, "\""));
                stringBuiSB.Append( "\"");
			
                supLang = systemLanguages.GetEnumerator ();
                string apostrophe= "'";
                while (supLang.MoveNext())
                {
                    stringBuiSB.Append(",");
                    stringBuiSB.Append(apostrophe);
                    stringBuiSB.Append(defaultLangMessage);
                    stringBuiSB.Append(apostrophe);
                }
                stringBuiSB.Append(")");
			
                StringBuilder dataSB = new StringBuilder(databaseInsertSQL);
                dataSB.Append (columnSB);
                dataSB.Append (stringBuiSB);
			
                ExecNoneQueryToDatabase(dataSB.ToString());
            }
            catch (Exception exp)
            {
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Error adding text : " + MessageDes + exp.Message);
            }
        }

        private void addTextForLanguage(string lang, string langString, string MessageDes)
        {
            try
            {
                string apostrophe = "'";
                string databaseUpdateSQL = "UPDATE [Messages] SET ";
                StringBuilder columnSB;
                columnSB = new StringBuilder("[");
                columnSB.Append(lang);
                columnSB.Append("] = ");
                columnSB.Append(apostrophe);
                columnSB.Append(langString);
                columnSB.Append(apostrophe);

                //Value for update
                StringBuilder conditionSB = new StringBuilder(" WHERE [Message Description] = ");
                conditionSB.Append(apostrophe);
                conditionSB.Append(EscapeQuote(MessageDes, apostrophe));
                conditionSB.Append(apostrophe);

                StringBuilder dataSB = new StringBuilder(databaseUpdateSQL);
                dataSB.Append(columnSB);
                dataSB.Append(conditionSB);

                ExecNoneQueryToDatabase(dataSB.ToString());
            }
            catch (Exception exp)
            {
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Cannot add text for language : " + MessageDes + exp.Message);
            }
        }

        private void deleteTextItem(string MessageDes)
        {
            try
            {
                string apostrophe = "'";
                string databaseUpdateSQL = "DELETE FROM [Messages]";

                //Where for update
                StringBuilder conditionSB = new StringBuilder(" WHERE [Message Description] = ");
                conditionSB.Append(apostrophe);
                conditionSB.Append(EscapeQuote(MessageDes, apostrophe));
                conditionSB.Append(apostrophe);

                StringBuilder dataSB = new StringBuilder(databaseUpdateSQL);
                dataSB.Append(conditionSB);
                ExecNoneQueryToDatabase(dataSB.ToString());
            }
            catch (Exception exp)
            {
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Cannot delete : " + MessageDes + exp.Message);
            }
        }
        #endregion

		}
		
}
