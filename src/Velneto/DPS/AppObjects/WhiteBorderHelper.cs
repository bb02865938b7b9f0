/*
 * Static accessors read and write white-border settings. The enabled flag and the width limits
 * come from the Cfg store, while the current border size lives in the BorderSize rows of the
 * ProductPropertyCollection business object. Each accessor catches and logs its own exceptions and
 * falls back to a default or to doing nothing. IsWhiteBorderWidthValid reads the limits through
 * the width getters. The logger and the business object factory are created on first use and then
 * shared by all calls.
 */
using System;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
  /// <summary>
  /// Summary description for WhiteBorderHelper.
  /// </summary>
  public class WhiteBorderHelper
  {
    /// <summary>
    /// The Settings key holds the enabled flag; the Private key holds the minimum and maximum
    /// widths.
    /// </summary>
    private const string keyWhiteBordersSettings = "WhiteBorders\\Settings";
    private const string keyWhiteBordersPrivate = "WhiteBorders\\Private";
  
    private const string valWhiteBordersEnabled = "Enabled";
    private const string valBorderWidthMin = "BorderWidthMin";
    private const string valBorderWidthMax = "BorderWidthMax";

    /// <summary>
    /// These defaults survive only when the read throws; any value the read returns replaces them.
    /// </summary>
    private const string BORDERWIDTH_MAX_DEFAULT = "0.3";
    private const string BORDERWIDTH_MIN_DEFAULT = "0.0";
    private const string BORDERWIDTH_DEFAULT = "0.125";
    
    public WhiteBorderHelper()
    {}
    
    #region Static Public interface

    public static bool WhiteBorderEnabled
    {
      set
      {
        try
        {      
          // A failed write is only logged, so the caller cannot tell whether the flag was saved.
          Cfg.SetBool(keyWhiteBordersSettings, valWhiteBordersEnabled, value);
        }
        catch (Exception e)
        {
          Logger.LogErr("Exception in WhiteBorderEnabled: {0}", e.ToString());
        }
      }
      get
      {
        bool bWhiteBorderEnabled = false;
        try
        {      
          // Returns false when the read throws.
          bWhiteBorderEnabled = Cfg.GetBool(keyWhiteBordersSettings, valWhiteBordersEnabled);
        }
        catch (Exception e)
        {
          Logger.LogErr("Exception in WhiteBorderEnabled: {0}", e.ToString());
        }
        return bWhiteBorderEnabled;
      }
    } //WhiteBorderEnabled

    public static string WhiteBorderCurrentSize
    {
      set
      {
        try
        {
          // Every row whose propertyName is BorderSize gets the new value, and then one Update
          // writes the whole collection back; on any exception the error is only logged.
          IRowCollectionBase propertiesBO = (IRowCollectionBase)MyBOFactory.GetBO("ProductPropertyCollection", true);
          IRow[] propertyRows = propertiesBO.GetRows(true, "(propertyName='BorderSize')");
          foreach (IRow r in propertyRows)
          {
              r["propertyValue"] = value;
          }
          ((IBusinessObj)propertiesBO).Update(true);
        }
        catch (Exception e)
        {
          Logger.LogErr("Exception in GetCurrentBorderSize: {0}", e.ToString());
        }
      }
      get
      {             
        string borderSize = BORDERWIDTH_DEFAULT;
        try
        {
          IRowCollectionBase propertiesBO = (IRowCollectionBase)MyBOFactory.GetBO("ProductPropertyCollection", true);
          IRow[] propertyRows = propertiesBO.GetRows(true, "(propertyName='BorderSize')");
          // Only the first matching row is read. With no match, indexing [0] throws, which is
          // caught and leaves the 0.125 default.
          borderSize = (string)propertyRows[0]["propertyValue"];
        }
        catch (Exception e)
        {
          Logger.LogErr("Exception in GetCurrentBorderSize: {0}", e.ToString());
        }
        return borderSize;
      }
    } //WhiteBorderCurrentSize

    public static string WhiteBorderWidthMin
    {
      get
      {
        string borderSize = BORDERWIDTH_MIN_DEFAULT;
        try
        {      
          borderSize = Cfg.GetString(keyWhiteBordersPrivate, valBorderWidthMin);
        }
        catch (Exception e)
        {
          Logger.LogErr("Exception in WhiteBorderWidthMin: {0}", e.ToString());
        }
        return borderSize;
      }
    } //WhiteBorderWidthMin

    public static string WhiteBorderWidthMax
    {
      get
      {
        string borderSize = BORDERWIDTH_MAX_DEFAULT;
        try
        {      
          borderSize = Cfg.GetString(keyWhiteBordersPrivate, valBorderWidthMax);
        }
        catch (Exception e)
        {
          Logger.LogErr("Exception in WhiteBorderWidthMax: {0}", e.ToString());
        }
        return borderSize;
      }
    } //WhiteBorderWidthMax

    public static bool IsWhiteBorderWidthValid(String width, bool isMetric)
    {
      bool returnVal = true;
      try
      {
          // The stored limits are treated as inches and scaled by 2.54 for metric input, while
          // width is used as given. For example, limits 0.0 and 0.3 become 0.0 to 0.762, so a
          // metric width of 0.5 passes.
          double scale = isMetric ? 2.54 : 1;
          double borderSize = double.Parse(width);
          double minBorderWidth = double.Parse(WhiteBorderWidthMin) * scale;
          double maxBorderWidth = double.Parse(WhiteBorderWidthMax) * scale;
          // Both bounds are inclusive.
          if ((borderSize < minBorderWidth) || (borderSize > maxBorderWidth))
          {
              returnVal = false;
          }
      }
      catch (Exception)
      {
          // An unparsable width or limit counts as invalid.
          returnVal = false;
      }
      return returnVal;
    }

    /// <summary>
    /// Multiplies by 1/2.54 and cuts the text to max characters rather than rounding: "1" gives
    /// 0.393700787, cut to "0.39" with max 4. Returns null on unparsable input. A negative max
    /// throws in Substring after result is set, so the uncut text is returned.
    /// </summary>
    public static String CentimeterToInches(String cm, int max)
    {
      String result = null;
      try
      {
        double n = double.Parse(cm);
        result = (n * .393700787).ToString();
        if (result.Length > max)
          result = result.Substring(0,max);
      }
      catch (Exception)
      {
      }
      return result;
    } // CentimeterToInches

    /// <summary>
    /// Uses the same truncation with factor 2.54: "0.125" gives 0.3175, cut to "0.31" with max 4.
    /// </summary>
    public static String InchesToCentimeter(String inches, int max)
    {
      String result = null;
      try
      {
        double n = double.Parse(inches);
        result = (n * 2.54).ToString();
        if (result.Length > max)
          result = result.Substring(0,max);
      }
      catch (Exception)
      {
      }
      return result;
    } // InchesToCentimeter

    #endregion Static Public interface

    //
    // Used for logging and for getting to the business objects
    //
    #region Private overhead

    private static LoggingHelper _logger;
    private static LoggingHelper Logger
    {
      get
      {
        // Created on first use and reused by every later call.
        if (_logger == null)
          _logger = new LoggingHelper("WhiteBorderHelper");

        return _logger;
      }
    }
    private static IBOFactory _factory;
    private static IBOFactory MyBOFactory
    {
      get
      {
        // Every GetBO call above goes through this single factory.
        if (_factory == null)
            _factory = new BOFactory();
        return _factory;
      }
    }

    #endregion Private overhead

  } // class WhiteBorderHelper

} // namespace Velneto.DPS.AppObjects
