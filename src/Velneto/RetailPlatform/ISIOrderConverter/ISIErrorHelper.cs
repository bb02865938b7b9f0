using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using AdditionalData = ISIValidationErrors.AdditionalData;
using Error = ISIValidationErrors.Error;
using ErrorType = ISIValidationErrors.ErrorType;
using ValidationErrors = ISIValidationErrors.ValidationErrors;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    /// <summary>
    /// Collects the errors found while an ISI order is read and validated, and writes them to the order's error file.
    /// </summary>
    public class ISIErrorHelper
    {
        private readonly List<Error> mErrors = new List<Error>();

        /// <summary>The errors collected so far.</summary>
        public Error[] Errors
        {
            get { return mErrors.ToArray(); }
        }

        /// <summary>Additional data given as name, value, name, value...</summary>
        public static AdditionalData[] AdditionalDataAsArray(params string[] namesAndValues)
        {
            List<AdditionalData> data = new List<AdditionalData>();
            for (int i = 0; namesAndValues != null && i + 1 < namesAndValues.Length; i += 2)
            {
                data.Add(new AdditionalData { Name = namesAndValues[i], Value = namesAndValues[i + 1] });
            }
            return data.ToArray();
        }

        public void AddError(ErrorType type, string orderLineId = null, string productCode = null, string assetId = null)
        {
            AddError(type, orderLineId, productCode, assetId, (AdditionalData[])null);
        }

        /// <summary>Adds an error with additional data given as name, value, name, value...</summary>
        public void AddError(ErrorType type, string orderLineId, string productCode, string assetId, params string[] namesAndValues)
        {
            AdditionalData[] data = AdditionalDataAsArray(namesAndValues);
            AddError(type, orderLineId, productCode, assetId, data.Length == 0 ? null : data);
        }

        public void AddError(ErrorType type, string orderLineId, string productCode, string assetId, AdditionalData[] additionalData)
        {
            mErrors.Add(new Error { Type = type, OrderLineId = orderLineId, ProductCode = productCode, AssetId = assetId, AdditionalData = additionalData });
        }

        public void AddError(ErrorType type, AdditionalData[] additionalData)
        {
            AddError(type, null, null, null, additionalData);
        }

        public void AddError(Error error, AdditionalData[] additionalData)
        {
            error.AdditionalData = additionalData;
            mErrors.Add(error);
        }

        /// <summary>Writes the errors collected so far to <paramref name="fileName"/>.</summary>
        public void Save(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                new XmlSerializer(typeof(ValidationErrors)).Serialize(writer, new ValidationErrors { Errors = Errors });
            }
        }
    }
}
