using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// Base of the data extractors, which turn a service's answer (ResponseText, from URL) into the request's data
    /// ("XML_Response", "XSLT_File_Name"...) as the response settings under CfgResponseKey say.
    /// </summary>
    public abstract class DataExtractorBase : IDataExtractor
    {
        protected Dictionary<string, string> _data = new Dictionary<string, string>();

        public string CfgResponseKey { get; set; }
        public string URL { get; set; }
        public string ResponseText { get; set; }

        public Dictionary<string, string> Data
        {
            get { return _data; }
        }

        public abstract void ExtractData();

        /// <summary>
        /// The extractor the action's settings name for its answer (or for its error answer), given the answer; null
        /// when the settings name none or it cannot be made.
        /// </summary>
        public static IDataExtractor CreateDataExtractor(ActionCfgData config, string url, string responseText, bool forError)
        {
            string typeName = forError ? config.ErrorExtractorType : config.DataExtractorType;
            if (string.IsNullOrEmpty(typeName))
                return null;
            try
            {
                IDataExtractor extractor = (IDataExtractor)Activator.CreateInstance(Type.GetType(typeName, true));
                extractor.CfgResponseKey = forError ? config.CfgErrorResponseBase : config.CfgResponseBase;
                extractor.URL = url;
                extractor.ResponseText = responseText;
                return extractor;
            }
            catch (Exception ex)
            {
                Logger.LogError("DataExtractorBase", "CreateDataExtractor", "cannot make the data extractor '{0}'.{1}{2}", typeName, Environment.NewLine, ex);
                return null;
            }
        }

        /// <summary>The error the answer tells of: none, unless an extractor finds one.</summary>
        public virtual Error GetResponseError()
        {
            return Error.NoError;
        }
    }
}
