/*
 * Implements IAppConfig by reading string values from the application's appSettings configuration
 * section.
 */
using Velneto.RetailPlatform.BusinessObjects;
using log4net;
using log4net.Config;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Configuration;
using System.Data.EntityClient;
using System.Transactions;
using System.Data.Objects.DataClasses;

namespace Velneto.RetailPlatform.ContentService
{
  public class AppConfig : IAppConfig
  {
    public string Get(string key)
    {
      // The AppSettings indexer returns null for a key that is not configured, so callers must
      // handle null.
      return ConfigurationManager.AppSettings[key];
    }
  }
}
