/*
 * Builds the per-order, per-product DVD export folder path under a root directory read from the
 * EpxConfig COM component. The root is looked up once and cached in a static field. Each failure
 * along the way (creating the component, reading the value or qualifying the path) is logged and
 * replaced by a fallback, so DVD always returns a path string. QualifyPath runs every candidate
 * through PathAccessor.Qualify and guarantees a trailing backslash, which DVD relies on when it
 * appends the order ID.
 */
using System;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public class FulfillmentTemp
    {
        private const string ModuleNameForLogging = "RpCommonCode";

        /// <summary>
        /// Holds the cached, already-qualified root with a trailing backslash. It stays null until
        /// the first DVD call fills it, and a fallback root is cached the same way, so the config
        /// is not read again afterwards.
        /// </summary>
        private static string mDVDFulfillmentRoot = null;
        public static string DVD(int nOrderID, int nProductID)
        {
            if (mDVDFulfillmentRoot == null)
            {
                mDVDFulfillmentRoot = GetPathFromEpxConfig(
                        "\\PRODUCTS\\DVD\\ExportDirectoryRoot",
                        @"C:\temp\dvdauthor\");
            }

            // With root D:\dvd\, order 42 and product 7 this yields D:\dvd\42\7, with no trailing
            // separator.
            return mDVDFulfillmentRoot + nOrderID.ToString() + @"\" + nProductID.ToString();
        }

        private static string GetPathFromEpxConfig(
            string itemID,
            string defaultValue)
        {
            EPXCONFIGLib.IEpxConfig epxConfig = null;

            try
            {
                epxConfig = new EPXCONFIGLib.EpxConfigClass();
            }
            catch (Exception ex)
            {
                LoggingHelper logger = new LoggingHelper(ModuleNameForLogging);
                logger.LogErr("Exception caught in FulfillmentTemp.GetPathFromEpxConfig when creating EpxConfigClass: {0}", 
                    ex.ToString());
                return QualifyPath(defaultValue);
            }

            string result = null;
            try
            {
                // A value that is not a string makes the cast throw, which lands in the same catch
                // and falls back to the default.
                result = (string)epxConfig.GetValue(itemID);
            }
            catch (Exception ex)
            {
                LoggingHelper logger = new LoggingHelper(ModuleNameForLogging);
                logger.LogErr("Exception caught in FulfillmentTemp.GetPathFromEpxConfig when calling IEpxConfig::GetValue(\"{0}\"): {1}",
                    itemID, ex.ToString());

                return QualifyPath(defaultValue);
            }
            finally
            {
                // Runs both after a successful read and after the return inside the catch.
                // ReleaseComObject is repeated until the runtime wrapper's reference count reaches
                // zero.
                if (epxConfig != null)
                {
                    while (Marshal.ReleaseComObject(epxConfig) > 0) ;
                }
            }
            // A missing or empty configured value is treated the same as no value.
            if ((result == null) || (result.Length == 0))
            {
                result = defaultValue;
            }
            result = QualifyPath(result);
            return result;
        }

        private static string QualifyPath(string path)
        {
            if (path == null)
            {
                // never should see this
                LoggingHelper logger = new LoggingHelper(ModuleNameForLogging);
                logger.LogErr("Null string passed to RpCommonCode.FulfillmentTemp.QualifyPath");
                return @"C:\";

            }
            if (path.Length == 0)
            {
                // never should see this either
                LoggingHelper logger = new LoggingHelper(ModuleNameForLogging);
                logger.LogErr("Empty string passed to RpCommonCode.FulfillmentTemp.QualifyPath");
                return @"C:\";
            }

            string answer = PathAccessor.Qualify(path);
            if (answer == null)
            {
                // this shouldn't happen - check the syntax of the string or the config file
                LoggingHelper logger = new LoggingHelper(ModuleNameForLogging);
                logger.LogErr("While in RpCommonCode.FulfillmentTemp.QualifyPath, PathAccessor.Qualify(\"{0}\") returned null", path);
                return @"C:\";
            }
            if (answer.Length == 0)
            {
                // this shouldn't happen either - check the syntax of the string or the config file
                LoggingHelper logger = new LoggingHelper(ModuleNameForLogging);
                logger.LogErr("While in RpCommonCode.FulfillmentTemp.QualifyPath, PathAccessor.Qualify(\"{0}\") returned an empty string", path);
                return @"C:\";
            }
            if (answer[answer.Length - 1] != '\\')
            {
                answer += @"\";
            }
            return answer;
        }

    }


}
