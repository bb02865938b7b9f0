/*
 * Declares IAppConfig, a lookup of configuration strings by key; AppConfig implements it over
 * appSettings, so callers can swap in another source.
 */
using Velneto.RetailPlatform.BusinessObjects;
using log4net;
using log4net.Config;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Data.EntityClient;
using System.Transactions;
using System.Data.Objects.DataClasses;


namespace Velneto.RetailPlatform.ContentService
{
  public interface IAppConfig
  {
    string Get(string key);
  }
}
