/*
 * Runs one command received from Net2Retail: Execute checks the name, ProcessCommand does the
 * work, and the result goes back to the repository. The downloader, uploader and repository are
 * created lazily on first use and can be set beforehand to replace them. CommandTimes can also be
 * set before Execute; otherwise the command records its own times. The trace logger is static and
 * shared by every Command.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailServices
{
  public class Command  
  {
    #region Static Members
    static ITraceLoggingHelper mLog;
    #endregion

    #region Members
    IProductCatalogDownloader mProductCatalogDownloader = null;
    IProductCatalogUploader mProductCatalogUploader = null;
    IRepository mRepository = null;
    #endregion

    #region Constructors
    public Command()
    {
    }
    #endregion

    #region Public Properties
    public string CommandName { get; set; }
    public string CommandDetails { get; set; }
    public string CommandId { get; set; }
    public bool NotifyResult { get; set; }
    public bool NotifyResultSpecified { get; set; }
    public string Schedule { get; set; }
    #endregion
    
    #region Commands - hardcoded constants
    internal static string COMMAND_GET_PRODUCT_CATALOG = "GET_PRODUCT_CATALOG";
    internal static string COMMAND_GET_NET_CONFIGURATION = "GET_NET_CONFIGURATION";
    internal static string COMMAND_UPLOAD_DIAGNOSTICS = "UPLOAD_DIAGNOSTICS";
    #endregion

    #region Public Methods
    /// <summary>
    /// Returns UNRECOGNIZED_COMMAND without doing any work when the name fails the check. Otherwise
    /// it returns the code from ProcessCommand.
    /// </summary>
    virtual public ResultCode Execute()
    {
      try
      {
        if (!ValidCommandName())
        {
          Log.LogErr("Unable to execute command...invalid command name {0}",
            CommandName != null ? CommandName : "");
          return ResultCode.UNRECOGNIZED_COMMAND;
        }

        //log command
        Log.LogInfo("Executing command {0}", CommandName);

        // perform command
        ResultCode result = ProcessCommand();

        Log.LogInfo("Executing command {0} returned {1}", CommandName, result);

        return result;
      }
      catch (Exception ex)
      {
        // Any exception thrown by validation, the work or logging ends up here. ExceptionHelper
        // turns it into the ResultCode that is returned.
        return ExceptionHelper.AnalyzeException(ex, Log, CommandName);
      }
    }
    #endregion

    #region Internal Helpers
    /// <summary>
    /// Names are compared ignoring case, so "get_product_catalog" passes. Null, empty and any other
    /// name fail, including COMMAND_UPLOAD_DIAGNOSTICS.
    /// </summary>
    protected virtual bool ValidCommandName()
    {
      if (CommandName == null || CommandName.Length == 0)
        return false;

      if (string.Compare(CommandName, COMMAND_GET_PRODUCT_CATALOG, true) == 0)
        return true;

      if (string.Compare(CommandName, COMMAND_GET_NET_CONFIGURATION, true) == 0)
        return true;

      return false;
    }

    // each command delegates a separate piece of work
    virtual protected ResultCode ProcessCommand()
    {
      ResultCode result = ResultCode.UNRECOGNIZED_COMMAND;
      CommandStatus notifyStatus = CommandStatus.ERROR;

      // The catalog downloader can clear this flag through its out parameter. A successful result
      // is then reported as WARNING rather than SUCCESS.
      bool setNotificationStatusBasedOnResult = true;

      DateTime startTime = DateTime.Now;
      // Starts as the command's own details. The catalog download replaces it with the details it
      // reports.
      string notifyDetails = CommandDetails;

      if (string.Compare(CommandName, COMMAND_GET_PRODUCT_CATALOG, true) == 0)
      {
        result = ProductCatalogDownloader.DownloadCatalog(CommandDetails, out notifyDetails, out setNotificationStatusBasedOnResult);

        //Catalog upload begins
        if (result == ResultCode.SUCCESS)
        {
          // Runs only after a successful download, so a failed download never triggers an upload.
          ProductCatalogUpldr.Upload();
        }
      }
      else if (string.Compare(CommandName, COMMAND_GET_NET_CONFIGURATION, true) == 0)
      {
        result = Repository.GetNetConfig();
      }

      else
      {
        Debug.Assert((false),"command name failed to pass validity check.");
      }

      // Fill these in if we have to
      if (CommandTimes == null)
      {
        // Times set before execution are kept. Otherwise startTime, taken before the work, and
        // this end time are recorded.
        DateTime endTime = DateTime.Now;
        CommandTimes times = new CommandTimes();
        times.EndTime = endTime;
        times.StartTime = startTime;
        CommandTimes = times;
      }

      
      // Example: SUCCESS with the flag cleared gives WARNING; any result other than SUCCESS gives
      // ERROR, whatever the flag.
      notifyStatus = (result == ResultCode.SUCCESS) ? (setNotificationStatusBasedOnResult ? CommandStatus.SUCCESS : CommandStatus.WARNING) : CommandStatus.ERROR;

      // if the notify result wasn't specified then this is a no-op
      // otherwise ... only notify if it is true
      if ((!NotifyResultSpecified) || (NotifyResultSpecified && NotifyResult))
      {
        // Runs when NotifyResult was never specified, or when it was specified as true. Only an
        // explicit false suppresses the notification.
        NotifyCommandResult(notifyStatus, notifyDetails, CommandTimes);
      }

      return result;
    }

    /// <summary>
    /// Exceptions are swallowed, so a failed notification never changes the result that
    /// ProcessCommand returns.
    /// </summary>
    virtual protected void NotifyCommandResult(
        CommandStatus status, string details, CommandTimes times)
    {
      try
      {
        Log.LogInfo("Notify result for command {0}", CommandName);
        ResultCode code = Repository.NotifyCommandResult(
              CommandId, status, details, times);
        Log.LogInfo("Notify result for command {0} returned {1}", 
          CommandName, code);
      }
      catch (Exception)
      {
      }
    }
    #endregion

    #region Member Properties
    internal CommandTimes CommandTimes { get; set; }
    /// <summary>
    /// Each dependency below is created on first get unless one was assigned before. This lets a
    /// caller substitute its own implementation.
    /// </summary>
    internal IProductCatalogDownloader ProductCatalogDownloader
    {
      get
      {
        if (mProductCatalogDownloader == null)
        {
          mProductCatalogDownloader = new ProductCatalogDownloader();
        }
        return mProductCatalogDownloader;
      }
      set
      {
        mProductCatalogDownloader = value;
      }
    }

    internal IProductCatalogUploader ProductCatalogUpldr
    {
      get
      {
        if (mProductCatalogUploader == null)
        {
          // Uses the shared uploader instance rather than creating a new one per command.
          mProductCatalogUploader = ProductCatalogUploader.Instance;
            }
            return mProductCatalogUploader;
        }
        set
        {
            mProductCatalogUploader = value;
        }
    }

    internal IRepository Repository
    {
      get
      {
        if (mRepository == null)
        {
          mRepository = new Repository();
        }

        return mRepository;
      }
      set
      {
        mRepository = value;
      }
    }

    /// <summary>
    /// The logger is held in a static field, so all Command instances share the one created on
    /// first use.
    /// </summary>
    internal ITraceLoggingHelper Log
    {
      get
      {
        if (mLog == null)
        {
          mLog = new Logger("Command: ");
        }

        return mLog;
      }
    }
    #endregion
  }
}
