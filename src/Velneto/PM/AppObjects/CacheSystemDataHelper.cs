/*
 * Records the retailer's KNumber setting as a single line, "KNumber:" followed by the value, in
 * SystemData.txt under the customer assets root; any failure while reading the setting or writing
 * the file is logged rather than thrown to the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Json;

namespace Velneto.PM.AppObjects
{
    public class CacheSystemDataHelper
    {
        /// <summary>
        /// The leading backslash lets the name be appended straight onto the qualified root folder.
        /// </summary>
        private const String SYSTEM_DATA_FILE_NAME                  =

                "\\SystemData.txt";

        private LoggingHelper                              _logger;

        public CacheSystemDataHelper()
        {
            _logger = new LoggingHelper( "CacheSystemDataHelper" );
        }

        public void CacheSystemData()
        {
            try
            {
                string kNumber = RetailerSettings.LookUpRetailerDefinition("KNumber").CurrentValue;

                StringBuilder systemDataFileName = new StringBuilder();

                systemDataFileName.Append(PathAccessor.Qualify("{customer-assets-root}"));
                systemDataFileName.Append( SYSTEM_DATA_FILE_NAME );

                // Passing false overwrites any existing file, so each run replaces earlier content
                // instead of appending to it.
                using ( StreamWriter sw = new StreamWriter( systemDataFileName.ToString(), false ) )
                {
                    string content = "KNumber:" + kNumber;
                    sw.WriteLine(content);
                }
            }
            catch ( Exception ex )
            {
                _logger.LogErr( "CacheSystemData: exception during processing, exception = {0}", ex );
            }
        }
    }
}
