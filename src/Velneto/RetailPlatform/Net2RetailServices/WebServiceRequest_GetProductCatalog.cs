using System;
using System.Collections.Generic;
using System.Text;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Net2RetailServices.MasterDataService_v1_0;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class WebServiceRequest_GetProductCatalog : WebServiceRequest, IRecordGetProductCatalogIssues
    {
        #region DATA MEMBERS ================================================================================

        //We will pass these as parameters to the most recent request that implements this interface
        private MasterDataService_v1_0.getProductCatalogRequest1 mRequest;

        //We will keep these from the response for later processing (after the request has retuned) ...
        private MasterDataService_v1_0.productCatalogCatalog mCatalog;
        private MasterDataService_v1_0.productCatalogAttibuteKey[] mLocalizationData;
        private string mLanguage;

        //This will be built after the request completes ...
        private List<CatalogProduct> mProducts;

        //These are used to parse values of the ServiceLevelAttribute, SurfaceAttribute, and BorderAttribute
        private ServiceLevelAttribute mServiceLevelAttribute;
        private MediaSurfaceAttribute mSurfaceAttribute;
        private BorderAttribute mBorderAttribute;
        private LocalizationDictionary mLocalizationDictionary;

        #endregion DATA MEMBERS

        #region INTERFACES ================================================================================

        #region IWebServiceRequest Public Interface

        public Dictionary<string, Dictionary<string, string>> LocalizationData
        {
            get
            {
                //Build the product list first (this will update this.mlocalizationDictionary)
                if ( mProducts == null )
                {
                    mProducts = this.BuildProductList();
                }

                if ( mLocalizationDictionary == null )
                {
                    return null;
                }

                return mLocalizationDictionary.LocalizationData;
            }
        }

        #endregion (public interface)

        #region IRecordGetProductCatalogIssues Members

        //Netid value that was passed to getProductCatalog()
        public string NetIdPassedToCall
        {
            get { return mRequest.getProductCatalogRequest.netId; }
        }

        //RetailerId value that was passed to getProductCatalog()
        public string RetailerId
        {
            get { return mRequest.getProductCatalogRequest.retailerId; }
        }

        //All the issues that should be logged after the web request completes
        public List<string> Issues { get; protected set; }

        #endregion (IRecordGetProductCatalogIssues Interface)

        #endregion INTERFACES

        #region PROPERTIES ================================================================================

        //Details of the RETAILER catalog from the response
        public int CatalogVersion { get; protected set; }
        public string CatalogNumber { get; protected set; }
        public string CatalogDescription { get; protected set; }

        //Products built from the RETAILER catalog (built on first use)
        public List<CatalogProduct> CatalogProducts
        {
            get
            {
                if ( mProducts == null )
                {
                    mProducts = this.BuildProductList();
                }

                return mProducts;
            }
        }

        #endregion PROPERTIES

        #region NORMAL PUBLIC METHODS ================================================================================

        //constructor
        public WebServiceRequest_GetProductCatalog( string retailerId )
            : base( WebServiceRequestType.WAITABLE,
                    "MasterDataService",
                    null,
                    "MasterDataService.getProductCatalog(\"{0}\")", StringOrNull( retailerId ) )
        {
            //Updated to pass netId and retailerId
            MasterDataService_v1_0.getProductCatalogRequest request = new MasterDataService_v1_0.getProductCatalogRequest();
            request.netId = null;
            request.retailerId = retailerId;

            this.mRequest = new MasterDataService_v1_0.getProductCatalogRequest1();
            this.mRequest.getProductCatalogRequest = request;
        }

        #endregion NORMAL PUBLIC METHODS

        #region IRecordGetProductCatalogIssues Members

        //Add an issue with normal string.Format() semantics
        public void RecordIssue( string format, params object[] args )
        {
            if ( this.Issues == null )
            {
                this.Issues = new List<string>();

                //do this to make the first issue come out to a WCF client trace
                this.Issues.Add( string.Format( "MasterDataService.getProductCatalog(netId = \"{0}\", retailerId = \"{1}\")",
                                                StringOrNull( this.NetIdPassedToCall ),
                                                StringOrNull( this.RetailerId ) ) );
            }

            this.Issues.Add( string.Format( format, args ) );

            Log.LogErr( LastIssue );
        }

        //Last issue recorded
        public string LastIssue
        {
            get
            {
                if ( this.Issues == null )
                {
                    return "";
                }

                return this.Issues[this.Issues.Count - 1];
            }
        }

        //Number of issuess
        public int NumberOfIssues
        {
            get
            {
                if ( this.Issues == null )
                {
                    return 0;
                }

                return this.Issues.Count;
            }
        }

        #endregion (IRecordGetProductCatalogIssues Interface)

        #region OVERRIDES ================================================================================

        public override IWebServiceRequest CommunicationCheckRequest( string netId )
        {
            return new WebServiceRequest_GetProductCatalog( this.RetailerId );
        }

        protected override ResultCode MakeTheCall()
        {
            this.Issues = null; //Reset this to null on EVERY call, including retries

            ResultCode result;
            string version;
            object wrapper = null;
            MasterDataService_v1_0.MasterDataService_v1_0 svc = null;
            try
            {
                result = WebServiceWrapperCache.GetWrapper( "MasterDataService", null, out wrapper, out version );
                if ( result != ResultCode.SUCCESS )
                {
                    RecordIssue( "INTERNAL ERROR: Problem creating WCF wrapper for MasterDataService (or MasterDataService not in netConfig)." );
                    return result;
                }

                if ( version == null || version != "v1_0" )
                {
                    RecordIssue( "INTERNAL ERROR: Unsupported version of MasterDataService web API: \"{0}\"",
                                 StringOrNull( version ) );
                    return ResultCode.INTERNAL_ERROR;
                }

                svc = wrapper as MasterDataService_v1_0.MasterDataService_v1_0;
                if ( svc == null )
                {
                    RecordIssue( "INTERNAL ERROR: WCF wrapper does not implement MasterDataService_v1_0.MasterDataService_v1_0." );
                    return ResultCode.INTERNAL_ERROR;
                }
            }
            catch
            {
                RecordIssue( "INTERNAL ERROR: Unexpected exception when preparing WCF wrapper for MasterDataService" );
                throw;
            }

            MasterDataService_v1_0.getProductCatalogResponse response = svc.getProductCatalog( this.mRequest );

            return this.ProcessResponse( response );
        }

        #endregion OVERRIDES

        #region PRIVATE METHODS ================================================================================

        //Validate the output data
        private ResultCode ProcessResponse( MasterDataService_v1_0.getProductCatalogResponse response )
        {
            if ( response == null )
            {
                RecordIssue( "BAD RESPONSE DATA: Null response data." );
                return ResultCode.INTERNAL_ERROR;
            }

            if ( response.getProductCatalogResponse1 == null || response.getProductCatalogResponse1.Length == 0 )
            {
                RecordIssue( "BAD RESPONSE DATA: No catalogs in response data." );
                return ResultCode.INTERNAL_ERROR;
            }

            foreach ( MasterDataService_v1_0.productCatalog catalog in response.getProductCatalogResponse1 )
            {
                if ( catalog != null && catalog.domain == productCatalogDomain.RETAILER )
                {
                    if ( catalog.catalog == null )
                    {
                        RecordIssue( "BAD RESPONSE DATA: RETAILER catalog with null product catalog." );
                        return ResultCode.INTERNAL_ERROR;
                    }

                    if ( catalog.catalog.versionId < 0 )
                    {
                        RecordIssue( "BAD RESPONSE DATA: RETAILER catalog versionId ({0}) is less than zero.", catalog.catalog.versionId );
                    }

                    if ( catalog.catalog.product == null || catalog.catalog.product.Length == 0 )
                    {
                        RecordIssue( "BAD RESPONSE DATA: RETAILER catalog with no products." );
                    }

                    //Save these ...
                    this.mCatalog = catalog.catalog;
                    this.mLanguage = catalog.lang;
                    this.mLocalizationData = catalog.localization;

                    //and these in case we want them later...
                    this.CatalogDescription = this.mCatalog.externalDescription;
                    this.CatalogVersion = this.mCatalog.versionId;
                    this.CatalogNumber = this.mCatalog.externalCatalogNumber;

                    if ( this.NumberOfIssues != 0 )
                    {
                        return ResultCode.INTERNAL_ERROR;
                    }

                    return ResultCode.SUCCESS;
                }
            }
            RecordIssue( "BAD RESPONSE DATA: No RETAILER catalog in response data." );
            return ResultCode.INTERNAL_ERROR;
        }

        private List<CatalogProduct> BuildProductList()
        {
            try
            {
                if ( mCatalog == null || mCatalog.product == null || mCatalog.product.Length == 0 )
                {
                    return null;
                }

                this.mServiceLevelAttribute = new ServiceLevelAttribute( this );
                this.mSurfaceAttribute = new MediaSurfaceAttribute( this );
                this.mBorderAttribute = new BorderAttribute( this );

                if ( this.mServiceLevelAttribute.InitStatus != ResultCode.SUCCESS )
                {
                    return null;
                }

                if ( this.mSurfaceAttribute.InitStatus != ResultCode.SUCCESS )
                {
                    return null;
                }

                if ( this.mBorderAttribute.InitStatus != ResultCode.SUCCESS )
                {
                    return null;
                }

                this.mLocalizationDictionary = new LocalizationDictionary( this.mLocalizationData, this.Log );

                List<CatalogProduct> result = new List<CatalogProduct>();
                foreach ( productCatalogCatalogProduct productEntry in this.mCatalog.product )
                {
                    //Assign some defaults before we finish filling in the entries ...
                    CatalogProduct product = null;
                    
                    if ( productEntry == null )
                    {
                        RecordIssue( "BAD RESPONSE DATA: Null product." );
                    }
                    else if ( productEntry.deviceCode == null || productEntry.deviceCode.Length == 0 )
                    {
                        RecordIssue( "BAD RESPONSE DATA: Null or empty deviceCode." );
                    }
                    else if ( productEntry.variant == null || productEntry.variant.Length == 0 )
                    {
                        // Make sure there is at least 1 variant for the product, 
                        // because code downstream expects this and could crash if this was missing
                        RecordIssue( "BAD RESPONSE DATA: No variants for deviceCode = \"{0}\".", productEntry.deviceCode );
                    }
                    else
                    {
                        foreach ( productCatalogCatalogProductVariant productVariant in productEntry.variant )
                        {
                            if ( productVariant == null )
                            {
                                RecordIssue( "BAD RESPONSE DATA: Null variant for deviceCode = \"{0}\".", productEntry.deviceCode );
                            }
                            else if ( productVariant.externalCode == null || productVariant.externalCode.Length == 0 )
                            {
                                RecordIssue( "BAD RESPONSE DATA: Null or empty externalCode for deviceCode = \"{0}\".", productEntry.deviceCode );
                            }
                            else
                            {
                                //Startup copying productEntry overall configuration
                                product = new CatalogProduct();
                                product.Border = this.mBorderAttribute.DefaultValue;
                                product.EnableOnNew = productVariant.enableOnNewSpecified ? productVariant.enableOnNew : true;
                                product.MediaSurface = this.mSurfaceAttribute.DefaultValue;
                                product.ProductCode = productVariant.externalCode;
                                product.ProductIdentifier = productEntry.deviceCode;
                                product.ServiceLevel = this.mServiceLevelAttribute.DefaultValue;

                                //Now fill in from attributes
                                GetAttributes( productVariant, product ); //may delete the product from the list

                                //And add this to the list of products ...
                                if ( product.ShouldLoad )
                                {
                                    result.Add( product );
                                }
                            }
                        } //for
                    } //if ( productEntry == null ... )

                } //for each product in this catalog

                return result;
            }
            catch ( Exception ex )
            {
                RecordIssue( "INTERNAL ERROR: Exception while processing list of products." );
                Log.LogException( ex, "Exception while building product list from getProductCatalog response" );
                return null;
            }
        }

        public void GetAttributes( productCatalogCatalogProductVariant productVariant, CatalogProduct product )
        {
            product.Attributes = null;

            if ( productVariant.attribute == null || productVariant.attribute.Length == 0 )
            {
                //This is a valid case - just quit now!
                return;
            }

            foreach ( productCatalogCatalogProductVariantAttribute attribute in productVariant.attribute )
            {
                if ( attribute == null )
                {
                    RecordIssue( "BAD RESPONSE DATA: Null attribute for externalCode = \"{0}\".", product.ProductCode );
                    product.IsOK = false;
                }
                else if ( attribute.key == null || attribute.key.Length == 0 )
                {
                    RecordIssue( "BAD RESPONSE DATA: Null or empty attribute key for externalCode = \"{0}\".", product.ProductCode );
                    product.IsOK = false;
                }
                else if ( ( attribute.overrideByOrderSpecified == false || attribute.overrideByOrder == false ) &&
                          ( attribute.value == null || attribute.value.Length == 0 ) )
                {
                    RecordIssue( "BAD RESPONSE DATA: Null or empty attribute value for attribute \"{0}\" (externalCode = \"{1}\").",
                                  attribute.key,
                                  product.ProductCode );
                    product.IsOK = false;
                }
                else if ( this.mServiceLevelAttribute.UpdateSpecialAttribute( attribute, product ) == true ||
                          this.mSurfaceAttribute.UpdateSpecialAttribute( attribute, product ) == true ||
                          this.mBorderAttribute.UpdateSpecialAttribute( attribute, product ) == true )
                {
                    continue; //we handled this attribute!
                }
                else
                {
                    if (attribute.overrideByOrderSpecified == true && attribute.overrideByOrder == true)
                    {
                        attribute.value = string.Empty;
                    }
                    

                    //This is an attribute we should add to the product ...
                    CatalogProductAttribute productAttr = new CatalogProductAttribute();
                    productAttr.FinishingInstruction = attribute.printInstrSpecified ? attribute.printInstr : productVariant.printInstr;
                    productAttr.Name = attribute.key;
                    productAttr.Value = attribute.value;
                    productAttr.LocalizedName = productAttr.Name;
                    productAttr.LocalizedValue = productAttr.Value;
			

                    //Make sure the sales product attribute is initialized
                    if ( product.Attributes == null )
                    {
                        product.Attributes = new List<CatalogProductAttribute>();
                    }

                    //Add the attribute to the product attribute list
                    product.Attributes.Add( productAttr );
                }
            } //each attribute in catalog entry for product
        } //end of GetAttributes()

        #endregion PRIVATE METHODS

        #region CLASSES ================================================================================

        internal class CatalogProductAttribute
        {
            #region DATA MEMBERS ================================================================================

            public string Name;
            public string Value;
            public string LocalizedName;
            public string LocalizedValue;
            public bool FinishingInstruction;

            #endregion DATA MEMBERS
        }

        internal class CatalogProduct
        {
            #region DATA MEMBERS ================================================================================

            //From catalog product entry
            public string ProductCode;
            public string ProductIdentifier;

            //From catalog product entry attributes
            public bool EnableOnNew;
            public int ServiceLevel;
            public MediaSurface MediaSurface;
            public bool Border;

            //Original attributes from response
            public List<CatalogProductAttribute> Attributes; 
            
            //If someone, somewhere along the line, thinks something is wrong with this product ...
            public bool IsOK = true;

            //If ShouldLoad is set to false we will not add this product to the list
            public bool ShouldLoad = true;

            #endregion DATA MEMBERS
        }

        //This base type will make it easier to parse the three specific attributes that we need to treat specially
        //Those are the service level, media surface, and border attributes
        internal abstract class SpecialAttribute<T>
        {
            #region DATA MEMBERS ================================================================================

            private const string mCfgKey = "Net2RetailDynamic\\ProductCatalog";
            private string mAttributeName;

            //individual values (could be optimized but there are few)
            private string[] mNames;
            private T[] mValues;

            //This will let us record any issues that we find
            private IRecordGetProductCatalogIssues mIssueRecorder;

            #endregion DATA MEMBERS

            #region ABSTRACT MEMBERS ================================================================================

            //Name of attribute, string in the "attribute key" in the product catalog response data (e.g., "ServiceLevel")
            public abstract string AttributeNameConfigName { get; }

            //Valid values of the attribute, format = "name=value;name=value; ...;name=value"
            public abstract string AttributeValuesConfigValues { get; }

            //Parse the value string into the final value (will be cast to value of template type T)
            public abstract T Parse( string x );

            //Use the parsed value to update the value in our final value structure
            public abstract void UpdateProduct( CatalogProduct product, T value );

            #endregion ABSTRACT MEMBERS

            #region PROPERTIES ================================================================================

            public ResultCode InitStatus { get; private set; }

            #endregion PROPERTIES

            #region NORMAL PUBLIC METHODS ================================================================================

            //public constructor
            public SpecialAttribute( IRecordGetProductCatalogIssues issueRecorder )
            {
                InitStatus = ResultCode.INTERNAL_ERROR;
                this.mIssueRecorder = issueRecorder;

                //Get the name of the attribute from local configuration ...
                try
                {
                    mAttributeName = Cfg.GetString( mCfgKey, AttributeNameConfigName );
                }
                catch
                {
                    mIssueRecorder.RecordIssue( "INTERNAL ERROR: Failed to get local config value \"{0}\\{1}\".",
                                                mCfgKey, StringOrNull( AttributeNameConfigName ) );
                    return;
                }

                if ( mAttributeName == null || mAttributeName.Length == 0 )
                {
                    mIssueRecorder.RecordIssue( "INTERNAL ERROR: Local config value \"{0}\\{1}\" is null or empty.",
                                                mCfgKey, StringOrNull( AttributeNameConfigName ) );
                    return;
                }

                //Get the list of values for the attribute from local configuration ...
                string rawAttributeValues = null;
                try
                {
                    rawAttributeValues = Cfg.GetString( mCfgKey, AttributeValuesConfigValues );
                }
                catch
                {
                    mIssueRecorder.RecordIssue( "INTERNAL ERROR: Failed to get local config value \"{0}\\{1}\".",
                                                mCfgKey, StringOrNull( AttributeValuesConfigValues ) );
                    return;
                }

                if ( rawAttributeValues == null || rawAttributeValues.Length == 0 )
                {
                    mIssueRecorder.RecordIssue( "INTERNAL ERROR: No values configured for attribute \"{0}\" (local config value \"{1}\\{2}\").",
                                                mAttributeName,
                                                mCfgKey,
                                                StringOrNull( AttributeValuesConfigValues ) );
                    return;
                }

                //Parse the attribute name / value pairs from configuration ...
                try
                {
                    this.mNames = rawAttributeValues.Split( ';' );
                    this.mValues = new T[mNames.Length];
                    for ( int i = 0; i < mNames.Length; i++ )
                    {
                        int p = mNames[i].IndexOf( '=' );
                        this.mValues[i] = this.Parse( mNames[i].Substring( p + 1 ) );
                        this.mNames[i] = mNames[i].Substring( 0, p );
                    }
                }
                catch
                {
                    mIssueRecorder.RecordIssue( "INTERNAL ERROR: Failed to parse local config value \"{0}\\{1}\" (value = \"{2}\").",
                                                mCfgKey,
                                                StringOrNull( AttributeValuesConfigValues ),
                                                rawAttributeValues );
                    return;
                }

                //Yippeeee!
                this.InitStatus = ResultCode.SUCCESS;

                return;
            } //end of constructor

            //Get the default value of this attribute
            public T DefaultValue
            {
                get { return mValues[0]; }
            }

            //If this is our special attribute update the attribute value in the product structure and return true ...
            public bool UpdateSpecialAttribute( productCatalogCatalogProductVariantAttribute attr, CatalogProduct product )
            {
                //If this is not what we are looking for get out now ...
                if ( attr.key != mAttributeName )
                {
                    return false;
                }

                //See if override by order is true, because we do not support it...
                if ( attr.overrideByOrderSpecified == true && attr.overrideByOrder == true )
                {
                    this.mIssueRecorder.RecordIssue( "BAD RESPONSE DATA: OverrideByOrder not suported for attribute \"{0}\".",
                                                      mAttributeName );
                    product.IsOK = false;
                    return true;
                }

                //Value is required (well, unless we accept an empty string value somewhere in the future?? Baaaad, baaaaad idea)
                if ( attr.value == null || attr.value.Length == 0 )
                {
                    this.mIssueRecorder.RecordIssue( "BAD RESPONSE DATA: Null or empty value for attribute \"{0}\".", mAttributeName );
                    product.IsOK = false;
                    return true;
                }

                //Match the received value to one of the possible values for this special attribute; Error if no match is found ...
                for ( int i = 0; i < mNames.Length; i++ )
                {
                    if ( attr.value == mNames[i] )
                    {
                        this.UpdateProduct( product, mValues[i] );
                        return true;
                    }
                }

                //Update below to stop entire catalog from being marked as bad if the only issue is an incorrect product parameter
                ( (ITraceLoggingHelper) new Logger( "WebServiceRequest_GetProductCatalog" ) ).LogWarn( "Unrecognized value \"{0}\" for attribute \"{1}\"",
                    attr.value, mAttributeName + "\". " + product.ProductCode + " will not be downloaded" );
                product.IsOK = false;
                product.ShouldLoad = false;
                return true;

            }//end of UpdateSpecialAttribute()
            #endregion NORMAL PUBLIC METHODS
            
            #region PRIVATE METHODS ================================================================================

            //If the string value of object s is null return a string that says it is null, else return the
            //string value of s (it could be the object's type name if the Object.ToString() method has not
            //been overridden)
            private string StringOrNull( string s )
            {
                if ( s == null )
                {
                    return "null";
                }

                return s;
            }

            #endregion PRIVATE METHODS
        }//end of SpecialAttribute

        internal class ServiceLevelAttribute : SpecialAttribute<int>
        {
            #region NORMAL PUBLIC METHODS ================================================================================

            public ServiceLevelAttribute( IRecordGetProductCatalogIssues issueRecorder ) : base (issueRecorder) {}

            #endregion NORMAL PUBLIC METHODS

            #region OVERRIDES ================================================================================

            public override string AttributeNameConfigName { get { return "ServiceLevelAttribute"; } }
            public override string AttributeValuesConfigValues { get { return "ServiceLevelValues"; } }
            public override int Parse( string x ) { return int.Parse( x ); }
            public override void UpdateProduct( CatalogProduct product, int value ) { product.ServiceLevel = value; }

            #endregion OVERRIDES
        }

        internal class MediaSurfaceAttribute : SpecialAttribute<MediaSurface>
        {
            #region NORMAL PUBLIC METHODS ================================================================================

            public MediaSurfaceAttribute( IRecordGetProductCatalogIssues issueRecorder ) : base (issueRecorder) {}

            #endregion NORMAL PUBLIC METHODS

            #region OVERRIDES ================================================================================

            public override string AttributeNameConfigName { get { return "SurfaceAttribute"; } }
            public override string AttributeValuesConfigValues { get { return "SurfaceValues"; } }
            public override MediaSurface Parse( string x ) { return (MediaSurface) Enum.Parse( typeof ( MediaSurface ), x ); }
            public override void UpdateProduct( CatalogProduct product, MediaSurface value ) { product.MediaSurface = value; }

            #endregion OVERRIDES
        }

        internal class BorderAttribute : SpecialAttribute<bool>
        {
            #region NORMAL PUBLIC METHODS ================================================================================

            public BorderAttribute( IRecordGetProductCatalogIssues issueRecorder ) : base (issueRecorder) {}

            #endregion NORMAL PUBLIC METHODS

            #region OVERRIDES ================================================================================

            public override string AttributeNameConfigName { get { return "BorderAttribute"; } }
            public override string AttributeValuesConfigValues { get { return "BorderValues"; } }
            public override bool Parse( string x ) { return bool.Parse( x ); }
            public override void UpdateProduct( CatalogProduct product, bool value ) { product.Border = value; }

            #endregion OVERRIDES
        }

        internal class LocalizationDictionary
        {
            private Dictionary<string, Dictionary<string, string>> mLocalizationData;
            public Dictionary<string, Dictionary<string, string>> LocalizationData
            {
                get { return this.mLocalizationData; }
            }

            private ITraceLoggingHelper _log;
            private ITraceLoggingHelper Log
            {
                get { return this._log; }
                set { this._log = value; }
            }

            public LocalizationDictionary( productCatalogAttibuteKey[] catalogLocalizationData, ITraceLoggingHelper log )
            {
                this.Log = log;
                //"Key1" { "Lang1", "Lang2", ... "LangN" },
                //(...)
                //"KeyN" { "Lang1", "Lang2", ... "LangN" }

                this.mLocalizationData = new Dictionary<string, Dictionary<string, string>>();
                if ( catalogLocalizationData == null || catalogLocalizationData.Length == 0 )
                {
                    Log.LogWarn( "Null or emoty localization data returned by MasterDataService.getProductCatalog" );
                    return;
                }

                foreach ( productCatalogAttibuteKey localizationEntry in catalogLocalizationData )
                {
                    if ( localizationEntry == null )
                    {
                        Log.LogWarn( "Null entry in RETAILER catalog localization data returned by MasterDataService.getProductCatalog" );
                        return;
                    }

                    if ( localizationEntry.key == null || localizationEntry.key.Length == 0 )
                    {
                        Log.LogWarn( "Null or empty key in RETAILER catalog localization data returned by MasterDataService.getProductCatalog" );
                        return;
                    }

                    if ( localizationEntry.lang == null || localizationEntry.lang.Length == 0 )
                    {
                        //since Log.LogWarn is causing a crash!
                        try
                        {
                        Log.LogWarn( "Null or empty language for key \"{0}\" in RETAILER catalog localization data returned by MasterDataService.getProductCatalog",
                                   localizationEntry.key );
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.ToString());
                        }
                        return;
                    }

                    if ( localizationEntry.desc == null || localizationEntry.desc.Length == 0 )
                    {
                        Log.LogWarn( "Null or empty desc (localized value) for key \"{0}\" and lang \"{1}\" in RETAILER catalog localization data returned by MasterDataService.getProductCatalog",
                                   localizationEntry.key,
                                   localizationEntry.lang );
                        return;
                    }

                    //Make sure we have a key in the first level mapping ...
                    if ( !this.LocalizationData.ContainsKey( localizationEntry.key ) )
                    {
                        this.LocalizationData.Add( localizationEntry.key, new Dictionary<string, string>() );
                    }
                    //Add the key value mapping (language to localized value) ... exceptions if this is not unique
                    this.LocalizationData[localizationEntry.key].Add( localizationEntry.lang, localizationEntry.desc );
                } //for each entry in localization data

                return;
            } //constructor

            //Map the key to a localized string based on the current language;
            //If no localized value is found return the original string
            public string Localize( string key, string lang )
            {
                if ( key == null || key.Length == 0 )
                {
                    return "";
                }

                Dictionary<string, string> dict;
                if ( this.LocalizationData.TryGetValue( key, out dict ) )
                {
                    string value = null;
                    if ( this.LocalizationData[key].TryGetValue( lang, out value ) )
                    {
                        //Success!
                        return value;
                    }
                }

                //If we did not find the key in localization data ...
                return key;
            } //end of Localize()
        } //end of LocalizationDictionary
        #endregion CLASSES

    }//end of class WebServiceRequest_GetProductCatalog

}
