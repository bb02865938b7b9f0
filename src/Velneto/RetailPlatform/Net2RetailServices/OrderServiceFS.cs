using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using Velneto.RetailPlatform.Instrumentation;


namespace Velneto.RetailPlatform.Net2RetailServices
{
  /// <summary>
  /// OrderServiceFS: Front-end object for ordering requests supported by OrderServiceFS
  /// </summary>
  public class OrderServiceFS : IOrderServiceFS
  {
    #region IOrderService members

    /// <summary>
    /// CheckServiceStatus: Determines if the OrderServer is available and if valid credentials are being provided.
    /// </summary>
    /// <param name="netId">A unique identifier used to correlate calls into the kiosk to operations on the server</param>
    /// <returns>ResultCode.SUCCESS if the service is available and the credentials are valid, else the appropriate error code is returned.</returns>
    public ResultCode CheckServiceStatus(string netId)
    {
      Log.LogDebug("Entering CheckServiceStatus (netId = \"{0}\")", netId);
      ResultCode result = DoCheckServiceStatus(netId);
      Log.LogDebug("Leaving CheckServiceStatus (result = {0})", result);
      return result;
    }

    /// <summary>
    /// CommitOrder: Commits an order on the OrderServer with the indicated instructions
    /// </summary>
    /// <param name="orderId">The ID of the order in question</param>
    /// <param name="commitType">The type of commit operation requested</param>
    /// <param name="netId">A unique identifier used to correlate calls into the kiosk to operations on the server</param>
    /// <param name="token">In & Out parameter -- input for optimistic locking operations, output for optimistic locking returns</param>
    /// <returns>ResultCode.SUCCESS if the service is available and the credentials are valid, else the appropriate error code is returned.</returns>
    public ResultCode CommitOrder(string orderId, CommitType commitType, string netId, ref string token)
    {
      Log.LogDebug("Entering CommitOrder (orderId = \"{0}\", commitType = \"{1}\", netId = \"{2}\")", orderId, commitType, netId);
      ResultCode result = DoCommitOrder(orderId, commitType, netId, ref token);
      Log.LogDebug("Leaving CommitOrder (result = {0}, token = \"{1}\")", result, (token == null) ? "null" : token);
      return result;
    }

    /// <summary>
    /// GetAsset: Returns the specified asset to the client via a byte array.
    /// </summary>
    /// <param name="orderId">The ID of the order in question</param>
    /// <param name="assetId">The specific asset id to be returned</param>
    /// <param name="netId">A unique identifier used to correlate calls into the kiosk to operations on the server</param>
    /// <param name="mimeType">The MIME type associated with the specified asset</param>
    /// <param name="assetData">The asset data as a byte array</param>
    /// <returns>ResultCode.SUCCESS if the service is available and the credentials are valid, else the appropriate error code is returned.</returns> 
    /// <remarks>Use GetAsset(orderId, asset, netId, filename, out mimeType) if you need to check the asset checksum</remarks>
    public ResultCode GetAsset(string orderId, string assetId, string netId, out string mimeType, out byte[] assetData)
    {
      Log.LogDebug("Entering GetAsset (orderId = \"{0}\", assetId = \"{1}\", netId = \"{2}\")", orderId, assetId, netId);
      ResultCode result = DoGetAsset(orderId, assetId, netId, out mimeType, out assetData);
      Log.LogDebug("Leaving GetAsset (result = {0}, mimeType = \"{1}\", assetData.Length = {2})", result, mimeType, (assetData == null) ? 0 : assetData.Length);
      return result;
    }

    /// <summary>
    /// GetAsset: Writes the specified asset to the specified file, using a URL if one is present or requesting via the asset Id if no URL is present
    /// </summary>
    /// <param name="orderId">The ID of the order in question</param>
    /// <param name="asset">An Asset object containing the assetId, checksum, and possibly a URL for retrieving the asset</param>
    /// <param name="netId">A unique identifier used to correlate calls into the kiosk to operations on the server</param>
    /// <param name="filename">The full path to the file into which the asset data should be written</param>
    /// <param name="mimeType">The MIME type associated with the specified asset</param>
    /// <returns>ResultCode.SUCCESS if the service is available and the credentials are valid, else the appropriate error code is returned.</returns>
    public ResultCode GetAsset(string orderId, Asset asset, string netId, string filename, out string mimeType)
    {
      Log.LogDebug("Entering GetAsset (orderId = \"{0}\", assetId = \"{1}\", netId = \"{2}\", filename = \"{3}\")", orderId, asset.AssetId, netId, filename);
      ResultCode result = DoGetAsset(orderId, asset, netId, filename, out mimeType);
      Log.LogDebug("Leaving GetAsset (result = {0}, mimeType = \"{1}\")", result, mimeType);
      return result;
    }

    /// <summary>
    /// GetAssetList: Returns a list of all the assets associated with the specified order.
    /// </summary>
    /// <param name="orderId">The ID of the order in question</param>
    /// <param name="netId">A unique identifier used to correlate calls into the kiosk to operations on the server</param>
    /// <param name="assetList">The retrieved list of assets</param>
    /// <returns>ResultCode.SUCCESS if the service is available and the credentials are valid, else the appropriate error code is returned.</returns>
    public ResultCode GetAssetList(string orderId, string netId, out Asset[] assetList)
    {
      Log.LogDebug("Entering GetAssetList (orderId = \"{0}\", netId = \"{1}\")", orderId, netId);
      ResultCode result = DoGetAssetList(orderId, netId, out assetList);
      Log.LogDebug("Leaving GetAssetList (result = {0}) (assetList.Length = {1})", result, (assetList == null) ? 0 : assetList.Length);
      return result;
    }

    /// <summary>
    /// GetPendingOrders: Returns a list of orders using the specified criteria and retailer/store credentials.
    /// </summary>
    /// <param name="netId">A unique identifier used to correlate calls into the kiosk to operations on the server</param>
    /// <param name="callback">A method with the following prototype <code>public void CallbackMethod(string netId, ResultCode result, PendingOrder[] pendingOrders)</code> that will be called when the request is completed.</param>
    /// <returns>ResultCode.SUCCESS if the service is available and the credentials are valid, else the appropriate error code is returned.</returns>
    /// <remarks>Asynchronous. Results are passed into the specified callback delegate when the request is completed</remarks>
    public ResultCode GetPendingOrders(string netId, Action<string, ResultCode, PendingOrder[]> callback)
    {
      Log.LogDebug("Entering GetPendingOrders (netId = \"{0}\")", netId);
      ResultCode result = DoGetPendingOrders(netId, callback);
      if (result == ResultCode.SUCCESS)
      {
        Log.LogDebug("Leaving GetPendingOrders (request will complete asynchronously)", new object[] { });
      }
      else
      {
        Log.LogDebug("Leaving GetPendingOrders (result = {0})", result);
      }
      return result;
    }

    /// <summary>
    /// RequestTestOrder: Submits an async request for a test order where the products and quantities are provided by the caller.
    /// </summary>
    /// <param name="testOrderItems">An array of TestOrderItems describes the products and quantities to be ordered.</param>
    /// <param name="netId">A unique identifier used to correlate calls into the kiosk to operations on the server</param>
    /// <returns>ResultCode.SUCCESS if the service is available and the credentials are valid, else the appropriate error code is returned.</returns>
    public ResultCode RequestTestOrder(TestOrderItem[] testOrderItems, string netId, out string orderId)
    {
      Log.LogDebug("Entering RequestTestOrder (netId = \"{0}\", testOrderItems.Length = {1})", netId, (testOrderItems == null) ? 0 : testOrderItems.Length);
      ResultCode result = DoRequestTestOrder(testOrderItems, netId, out orderId);
      Log.LogDebug("Leaving RequestTestOrder (result = {0}) (orderId = \"{1}\")", result, orderId);
      return result;
    }

    #endregion

    #region Internal & Private Members

    /// <summary>
    /// Internal log object
    /// </summary>
    private ITraceLoggingHelper mLog;

    /// <summary>
    /// Returns a reference to the trace logging object for this class
    /// </summary>
    internal ITraceLoggingHelper Log
    {
      get
      {
        if (mLog == null)
        {
          mLog = new Logger("OrderServiceFS: ");
        }
        return mLog;
      }
    }

    /// <summary>
    /// Does service status checking on a background thread.
    /// </summary>
    internal ResultCode DoCheckServiceStatus(string netId)
    {
      ResultCode rc = ResultCode.INTERNAL_ERROR;

      try
      {
        WebServiceRequest_CheckServiceStatus_OrderServiceFS request = new WebServiceRequest_CheckServiceStatus_OrderServiceFS(netId);
        request.RaiseAlarmForCommunicationFailure = false;
        WebServiceRequestQueueManager.Instance.AddAndWait(request);

        rc = request.Result;
      }
      catch (Exception e)
      {
        Log.LogException(e, "Unexpected exception in OrderServiceFS.CheckServiceStatus");
        rc = ResultCode.INTERNAL_ERROR;
      }

      return rc;
    }

    /// <summary>
    /// Does order commit processing on a background thread
    /// </summary>
    internal ResultCode DoCommitOrder(string orderId, CommitType commitType, string netId, ref string token)
    {
      ResultCode rc = ResultCode.INTERNAL_ERROR;

      try
      {
        WebServiceRequest_CommitOrder request = new WebServiceRequest_CommitOrder(IdentityHelper.ConfiguredRetailerID, IdentityHelper.ConfiguredStoreID,
                                                orderId, commitType.ToString(), token, netId);

        WebServiceRequestQueueManager.Instance.AddAndWait(request);

        rc = request.Result;
        if (rc == ResultCode.SUCCESS)
        {
          token = request.Token;
        }
      }
      catch (Exception e)
      {
        Log.LogException(e, "Unexpected exception in OrderServiceFS.CommitOrder");
        rc = ResultCode.INTERNAL_ERROR;
      }

      return rc;
    }

    /// <summary>
    /// DoGetAsset: Does asset retrieval on a background thread.
    /// </summary>
    internal ResultCode DoGetAsset(string orderId, string assetId, string netId, out string mimeType, out byte[] assetData)
    {
      ResultCode rc = ResultCode.INTERNAL_ERROR;
      mimeType = "";
      assetData = null;

      try
      {
        WebServiceRequest_GetAsset request = new WebServiceRequest_GetAsset(IdentityHelper.ConfiguredRetailerID, IdentityHelper.ConfiguredStoreID,
                                                orderId, assetId, netId);
        WebServiceRequestQueueManager.Instance.AddAndWait(request);

        rc = request.Result;
        if (rc == ResultCode.SUCCESS)
        {
          mimeType = request.MimeType;
          assetData = request.AssetData;
        }
      }
      catch (Exception e)
      {
        Log.LogException(e, "Unexpected exception in OrderServiceFS.GetAsset");
        rc = ResultCode.INTERNAL_ERROR;
      }

      return rc;
    }

    /// <summary>
    /// DoGetAsset: Writes the specified asset to the specified file, using a URL if one is present or requesting via the asset Id if no URL is present
    /// </summary>
    internal ResultCode DoGetAsset(string orderId, Asset asset, string netId, string filename, out string mimeType)
    {
      ResultCode rc = ResultCode.INTERNAL_ERROR;
      mimeType = "";

      try
      {
        if (asset == null)
        {
          return ResultCode.INVALID_ASSET_ID;
        }

        if ((asset.Url != null) && (asset.Url.Length > 0))
        {
          // Have a URL for this asset, get it that way.
          try
          {
            WebServiceRequest_GetAssetWithURL request = new WebServiceRequest_GetAssetWithURL(IdentityHelper.ConfiguredRetailerID, IdentityHelper.ConfiguredStoreID,
                                                    orderId, asset.Url, filename, netId);
            WebServiceRequestQueueManager.Instance.AddAndWait(request);

            rc = request.Result;
            if (rc == ResultCode.SUCCESS)
            {
              mimeType = request.MimeType;
            }
            else
            {
              return rc;
            }

          }
          catch (Exception e)
          {
            Log.LogException(e, "Unexpected exception in OrderServiceFS.GetAsset");
            return ResultCode.INTERNAL_ERROR;
          }

          if (!CompareCheckSum(filename, asset.ChecksumType, asset.Checksum))
          {
            return ResultCode.ASSET_CHECKSUM_FAILURE;
          }
        }
        else
        {
          // Don't have a UR for this asset, get it via byte array services
          byte[] assetData = null;
          rc = DoGetAsset(orderId, asset.AssetId, netId, out mimeType, out assetData);
          if (rc != ResultCode.SUCCESS)
          {
            return rc;
          }

          try
          {
            // Write asset to specified file
            System.IO.File.WriteAllBytes(filename, assetData);
            if (!CompareCheckSum(filename, asset.ChecksumType, asset.Checksum))
            {
              return ResultCode.ASSET_CHECKSUM_FAILURE;
            }
          }
          catch (Exception e)
          {
            Log.LogException(e, "Exception writing downloaded asset data to file \"{0}\"", filename);
            return ResultCode.ASSET_WRITE_FAILURE;
          }
        }

        rc = ResultCode.SUCCESS;

        // Hack to fake an asset download error. Checks C:\temp\N2RTest
        // for a file named AssetDownloadFailure_NN.txt, where NN is a %
        // chance of failure
        if (ShouldFakeAnError("AssetDownloadFailure*"))
        {
          rc = ResultCode.ASSET_DOWNLOAD_FAILURE;
          Log.LogWarn("*** CAUSING FAKE FAILURE: {0} orderID {1} assetID {2}", rc, orderId, asset.AssetId);
        }
        return rc;
      }
      catch (Exception e)
      {
        Log.LogException(e, "Unexpected exception in OrderServiceFS.GetAsset (to a file)");
        rc = ResultCode.INTERNAL_ERROR;
      }

      return rc;
    }

    /// <summary>
    /// DoGetAssetList: Does asset list retrieval on a background thread. 
    /// </summary>
    internal ResultCode DoGetAssetList(string orderId, string netId, out Asset[] assetList)
    {
      ResultCode rc = ResultCode.INTERNAL_ERROR;
      assetList = null;

      try
      {
        WebServiceRequest_GetAssetList request = new WebServiceRequest_GetAssetList(IdentityHelper.ConfiguredRetailerID, IdentityHelper.ConfiguredStoreID,
                                                orderId, netId);
        WebServiceRequestQueueManager.Instance.AddAndWait(request);

        rc = request.Result;
        if (rc == ResultCode.SUCCESS)
        {
          assetList = request.AssetList;
        }
      }
      catch (Exception e)
      {
        Log.LogException(e, "Unexpected exception in OrderServiceFS.GetAssetList");
        rc = ResultCode.INTERNAL_ERROR;
      }

      return rc;
    }

    /// <summary>
    /// DoGetPendingOrders: Queues pending order retrieval on a background thread; the callback receives the results.
    /// </summary>
    internal ResultCode DoGetPendingOrders(string netId, Action<string, ResultCode, PendingOrder[]> callback)
    {
      try
      {
        WebServiceRequest_GetPendingOrders request = new WebServiceRequest_GetPendingOrders(IdentityHelper.ConfiguredRetailerID, IdentityHelper.ConfiguredStoreID, netId, callback);
        WebServiceRequestQueueManager.Instance.Add(request);
      }
      catch (Exception e)
      {
        Log.LogException(e, "Unexpected exception in OrderServiceFS.DoGetPendingOrders");
        return ResultCode.INTERNAL_ERROR;
      }

      return ResultCode.SUCCESS;
    }

    /// <summary>
    /// Executes the background request on a background thread.
    /// </summary>
    internal ResultCode DoRequestTestOrder(TestOrderItem[] testOrderItems, string netId, out string orderId)
    {
      ResultCode rc = ResultCode.INTERNAL_ERROR;
      orderId = "";

      try
      {
        WebServiceRequest_RequestTestOrder request = new WebServiceRequest_RequestTestOrder(IdentityHelper.ConfiguredRetailerID, IdentityHelper.ConfiguredStoreID,
                                                                                testOrderItems, netId);
        WebServiceRequestQueueManager.Instance.AddAndWait(request);
        rc = request.Result;
        if (rc == ResultCode.SUCCESS)
        {
          orderId = request.OrderId;
        }
      }
      catch (Exception e)
      {
        Log.LogException(e, "Unexpected exception in OrderServiceFS.RequestTestOrder");
        rc = ResultCode.INTERNAL_ERROR;
      }

      return rc;
    }

    /// <summary>
    /// Compares the received asset with the declared checksum. Will return true if no checksum is
    /// declared, to support mixed retailer environments.
    /// </summary>
    /// <param name="filename">File holding the received asset to check</param>
    /// <param name="checksumType">Checksum type declared by server</param>
    /// <param name="checksumValue">Checksum value declared by server</param>
    /// <returns>True if the declared checksum matches the actual checksum or no declared checksum was provided</returns>
    internal bool CompareCheckSum(string filename, string checksumType, string checksumValue)
    {
      if (filename == null)
      {
        Log.LogErr("NUll filename passed to OrderServiceFS.CompareCheckSum");
        return false;
      }

      if (!System.IO.File.Exists(filename))
      {
        Log.LogErr("Cannot compute checksum because file \"{0}\" does not exist", filename);
        return false;
      }

      if ((checksumType == null) || (checksumType.Length == 0))
      {
        Log.LogWarn("Null or empty checksum type passed to OrderServiceFS.CompareCheckSum for file \"{0}\"", filename);
        return true;
      }

      if ((checksumValue == null) || (checksumValue.Length == 0))
      {
        Log.LogWarn("Null or empty checksum value passed to OrderServiceFS.CompareCheckSum for file \"{0}\" and checksumType = \"{1}\"", filename, checksumType);
        return true;
      }

      bool result = false;
      FileStream stream = null;
      try
      {
        switch (checksumType.ToLower())
        {
          case ("size"):
          case ("filesize"):
            {
              System.IO.FileInfo fi = new System.IO.FileInfo(filename);
              string hash = fi.Length.ToString().Trim();
              result = (string.Compare(hash, checksumValue, true) == 0);
              if (!result)
              {
                Log.LogWarn("Computed checksum \"{0}\" of type \"{1}\" does not match expected checksum \"{2}\" for file \"{3}\"", hash, checksumType, checksumValue, filename);
              }
            }
            break;

          case ("md5"):
            {
              stream = new FileStream(filename, FileMode.Open);
              MD5 md5 = new MD5CryptoServiceProvider();
              result = ChecksumsMatch(md5.ComputeHash(stream), checksumValue, filename, checksumType);
            }
            break;

          case ("sha1"):
            {
              stream = new FileStream(filename, FileMode.Open);
              SHA1 sha1 = new SHA1CryptoServiceProvider();
              result = ChecksumsMatch(sha1.ComputeHash(stream), checksumValue, filename, checksumType);
            }
            break;

          default:
            {
              Log.LogWarn("Unrecognized checksumType \"{0}\" for file \"{1}\"", checksumType, filename);
              result = true;
            }
            break;
        }
      }
      catch (Exception e)
      {
        Log.LogException(e, "Exception encountered trying to calculate checksum for file \"{0}\" with checksumType \"{1}\"", filename, checksumType);
        return false;
      }
      finally
      {
        if (stream != null)
        {
          stream.Close();
        }
      }
      return result;
    }

    ///<summary>
    /// Evaluates computed hash values vs. expected hash value. Could either have a leading zero on the digest or not. Returns true of either match.
    ///</summary>
    /// <param name="hash">Byte array containing the computed checksum value</param>
    /// <param name="checksumValue">Expected checksum value, provided by OrderServer</param>
    /// <param name="filename">Filename for the downloaded Asset</param>
    /// <param name="checksumType">Checksum type, currently either "md5"  or "sha1"</param>
    /// <returns>True if either the computed hash or the hash with an extra zero byte at the front are identical to the expected hash provided by the server</returns>
    public bool ChecksumsMatch(byte[] hash, string checksumValue, string filename, string checksumType)
    {
      // first check without leading zero nybbles
      string computedChecksumWithLeadingZero = Hexify(hash, false);
      bool result = (string.Compare(computedChecksumWithLeadingZero, checksumValue, true) == 0);
      if (!result)
      {
        // didn't match, so now check with leading zero nybbles
        string computedChecksumWithoutLeadingZero = Hexify(hash, true);
        result = (string.Compare(computedChecksumWithoutLeadingZero, checksumValue, true) == 0);
        if (!result)
        {
          // neither with or without leading zero matched, so send log warning
          Log.LogWarn("Computed checksums \"{0}\" or \"{1}\" of type \"{2}\" does not match expected checksum \"{3}\" for file \"{4}\"", computedChecksumWithLeadingZero, computedChecksumWithoutLeadingZero, checksumType, checksumValue, filename);
        }
      }

      return result;
    }

    /// <summary>
    /// Hex digits used by Hexify
    /// </summary>
    private static char[] mHexDigits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };

    /// <summary>
    /// Generates hex string that represents the bytes passed to it.
    /// </summary>
    /// <param name="bytes">Bytes to convert</param>
    /// <param name="includeLeadingZeroNybbles">True to always write two digits per byte</param>
    /// <returns>Lower-case hex string, or an empty string for no bytes</returns>
    public string Hexify(byte[] bytes, bool includeLeadingZeroNybbles)
    {
      if ((bytes == null) || (bytes.Length == 0))
      {
        return "";
      }
      StringBuilder sb = new StringBuilder(bytes.Length * 2);
      foreach (byte b in bytes)
      {
        if (includeLeadingZeroNybbles || (b > 0x0f))
        {
          sb.Append(mHexDigits[(b >> 4) & 0x0f]);
        }
        sb.Append(mHexDigits[b & 0x0f]);
      }
      return sb.ToString();
    }
    #endregion

    #region Testing Support

    /// <summary>
    /// SetLoggerForTesting: For testing only. Sets the internal logging object to the passed in param.
    /// </summary>
    internal void SetLoggerForTesting(ITraceLoggingHelper log)
    {
      mLog = log;
    }

    private object _tLock = new object();
    private Random _tRand = new System.Random();

    /// <summary>
    /// Check if a file exists in C:\temp\N2RTest that matches the given pattern.
    /// If so, return true with the given % chance
    /// </summary>
    /// <param name="filePattern">File wildcard to look for</param>
    /// <returns>True if file found, based on the % chance of file existence</returns>
    internal bool ShouldFakeAnError(string filePattern)
    {
      bool bFakeError = false;
      try
      {
        string searchFolder = @"C:\temp\N2RTest";
        if (Directory.Exists(searchFolder))
        {
          lock (_tLock)
          {
            string[] files = Directory.GetFiles(searchFolder, filePattern, SearchOption.TopDirectoryOnly);

            // any matching file is good
            if (files.Length > 0)
            {
              // defaults to 100%
              int percentFail = 100;

              // parse the filename for the percentage precendence number is NN in the file name
              // potential file names: AssetDownloadFailure_NN.txt, AssetDownloadFailure_nn_some text.txt
              string[] parts = Path.GetFileNameWithoutExtension(files[0]).Split('_');
              if (parts.Length > 1)
              {
                // unfortuntatley, C#3 Parse methods still throw exceptions upon
                // bad parsing. We wrap in try/catch here and check for > 100
                string sPercent = parts[1];
                if (!string.IsNullOrWhiteSpace(sPercent))
                {
                  try
                  {
                    int nPercent = int.Parse(sPercent);
                    if (nPercent > 100)
                      nPercent = 100;
                    percentFail = nPercent;
                  }
                  catch
                  {
                    // no harm, file exists, we just go with 100%
                  }
                }
              }
              bFakeError = (_tRand.Next(1, 101) <= percentFail);
            }
          }

          // end lock
        }
      }
      catch (Exception)
      {
        // no harm
      }
      return bFakeError;
    }

    #endregion
  }
}
