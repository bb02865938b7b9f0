/*
 * Controls whether poster and enlargement logical printers release their jobs, and refreshes
 * poster printer capabilities, by walking the columns that FulfillmentStepHelper reports.
 * Comma-separated printer lists from each column's ColumnInfo go to SetLPReleasing, which obtains
 * the HOP manager and sets the releasing flag on each named printer in turn. Turning poster
 * releasing off is gated by DoPosterLPsNeedReleasing, which combines the poster column count with
 * the Canon poster driver state and the configured paper and canvas sizes. Each public method
 * catches and logs its own exceptions through a lazily created shared logger.
 */
using System;
using EPXHOPMANAGERLib;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;

namespace Velneto.DPS.AppObjects
{
  public class PosterLPHelper
  {
      static LoggingHelper _log;
      const string CanonPosterDriver = "CanonIPF8000SPoster-DriverInstalled";

      public PosterLPHelper() {}

      /// <summary>
      /// Returns true when any of three tests holds: more than one column has a poster printer, or,
      /// with the Canon poster driver enabled, more than one paper size or more than one canvas
      /// size is configured. For example, one poster column with the driver enabled and a single
      /// paper and canvas size gives false. If an exception is thrown, the value set by the tests
      /// already passed is returned.
      /// </summary>
      public static bool DoPosterLPsNeedReleasing()
      {
          bool ret = false;
          try
          {
              // test 1, the number of poster columns in the scenario
              if( HowManyPosterColumns > 1 )
              {
                  ret = true;
              }
              // test 2, we need to kick back poster jobs if there are multiple canvas sizes
              if( EnablerManager.IsDeviceEnabled( CanonPosterDriver ) )
              {
                  // do we have more than one canvas size
                  string[] sizes = PrinterConfigurationHelper.PaperSizes;
                  if( sizes.Length > 1 )
                  {
                      ret = true;
                  }

                  string[] cansizes = PrinterConfigurationHelper.CanvasSizes;
                  if( cansizes.Length > 1 )
                  {
                      ret = true;
                  }
              }
          }
          catch( Exception e )
          {
              Logger.LogErr( "Exception occurred while setting all of the poster logical printers to not release job.", e.ToString() );
          }

          return ret;
      }

      /// <summary>
      /// Turn releasing on or off for the specified logical printer
      /// </summary>
      /// <param name="strLP">comma-separated list of logical printer name</param>
      /// <param name="bReleasing">true, false</param>
     public static void SetLPReleasing(string strLP, bool bReleasing)
     {
         try
         {

             EPXHOPMANAGERLib.IEpxHopErrorHandler oHopMgr = null;
             EPXHOPMANAGERLib.IEpxLogicalPrinterControl lpinfo;

             try
             {
                 // The registered EpxHOPMgr service is reused when present; a new handler is
                 // created and initialised with InitHOP only when the lookup returns null. If
                 // either step throws, nothing is changed and the method returns after logging.
                 oHopMgr = (EPXHOPMANAGERLib.IEpxHopErrorHandler)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("EpxHOPMgr");
                 if (oHopMgr == null)
                 {
                     oHopMgr = new EpxHopErrorHandlerClass();
                     oHopMgr.InitHOP();
                 }
             }
             catch (Exception e)
             {
                 Logger.LogErr("Exception while getting HOP Manager. {0}", e.ToString());
                 return;
             }

             // The same manager object is used through its logical printer control interface. A
             // failing cast is caught by the outer handler.
             lpinfo = (EPXHOPMANAGERLib.IEpxLogicalPrinterControl)oHopMgr;

             // Names are used exactly as split, without trimming, so "A, B" yields "A" and " B",
             // and "A,,B" passes an empty name in the middle. A null strLP makes Split throw,
             // which the outer handler logs.
             string[] lps = strLP.Split(new char[] {','});

             foreach (string lp in lps)
             {
                 // Each printer is set in its own try so that one failing name does not stop the
                 // rest of the list.
                 try
                 {
                     lpinfo.SetLogicalPrinterReleasingJobs(lp, bReleasing);
                 }
                 catch (Exception) // no harm in not doing it.
                 {
                 }
             }


         }
         catch (Exception e)
         {
             Logger.LogErr("Exception occurred while setting the releasing flag on the logical printer(s) {0}. {1}", strLP, e.ToString());
         }

     }

     /// <summary>
     /// Turn releasing off for all of the poster logical printers.
     /// </summary>
      public static void SetAllPosterLPsNotReleasing()
      {
          try
          {
              FulfillmentStepHelper helper = new FulfillmentStepHelper();     
              // Columns are walked only when poster releasing is needed; otherwise no printer is
              // touched.
              if( !DoPosterLPsNeedReleasing() )
              {
                  return;
              }
              for( int j = 0; j < helper.NumberOfColumns; j ++ )
              {
                  ColumnInfo ci = helper.GetColumnInfo( j );
                  if( ci.PosterLP != null && ci.PosterLP.Length > 0 )
                  {
                      SetLPReleasing( ci.PosterLP, false );
                  }
              }
          }
          catch (Exception e)
          {
              Logger.LogErr("Exception occurred while setting all of the poster logical printers to not release job.", e.ToString());
          }
      }
      
     /// <summary>
     /// Turn releasing off for all of the enlargement logical printers.
     /// </summary>
      public static void SetAllEnlargementLPsNotReleasing()
      {
          try
          {
              FulfillmentStepHelper helper = new FulfillmentStepHelper();     
              // Unlike the poster version, this runs for every column with enlargement printers,
              // without any gating test.
              for( int j = 0; j < helper.NumberOfColumns; j ++ )
              {
                  ColumnInfo ci = helper.GetColumnInfo( j );
                  if( ci.EnlargementLPs != null && ci.EnlargementLPs.Length > 0 )
                  {
                      SetLPReleasing( ci.EnlargementLPs, false );
                  }
              }
          }
          catch (Exception e)
          {
              Logger.LogErr("Exception occurred while setting all of the enlargement logical printers to not release job.", e.ToString());
          }
      }

      /// <summary>
      /// Refresh the max capabilities of all of the poster logical printers from the HOP (after a poster printer
      /// connection changed).
      /// </summary>
      public static void SetAllPostersDestMaxCapabilities()
      {
          try
          {
              FulfillmentStepHelper helper = new FulfillmentStepHelper();
              for( int j = 0; j < helper.NumberOfColumns; j ++ )
              {
                  ColumnInfo ci = helper.GetColumnInfo( j );
                  if( ci.PosterLP == null || ci.PosterLP.Length == 0 )
                  {
                      continue;
                  }
                  // One try covers the whole loop, so an exception for one printer skips all
                  // remaining printers and columns.
                  foreach( string lp in ci.PosterLP.Split( new char[] {','} ) )
                  {
                      double dMaxWidth, dMaxHeight;
                      DestinationMgr.Mgr.DestinationMaxCapabilites( lp, out dMaxWidth, out dMaxHeight );
                  }
              }
          }
          catch (Exception e)
          {
              Logger.LogErr("Exception occurred while setting the max capabilities of the poster logical printers. {0}", e.ToString());
          }
      }

      /// <summary>
      /// How many pages in this scenario are sent ot a poster logical printer?
      /// </summary>
      public static int HowManyPosterColumns
      {
          get
          {
              int num = 0;

              try
              {
                  FulfillmentStepHelper helper = new FulfillmentStepHelper();     
                  // Counts columns with a non-empty poster printer string: for columns whose
                  // PosterLP is "P1", empty and null, the result is 1. A comma list in one column
                  // still counts once.
                  for( int j = 0; j < helper.NumberOfColumns; j ++ )
                  {
                      ColumnInfo ci = helper.GetColumnInfo( j );
                      if( ci.PosterLP != null && ci.PosterLP.Length > 0 )
                      {
                          num ++;
                      }
                  }
              }
              catch (Exception e)
              {
                  Logger.LogErr("Exception occurred while getting the number of enabled poster columns. {0}", e.ToString());
                  // Any failure gives 0, discarding a partial count, so DoPosterLPsNeedReleasing
                  // treats the poster column test as false.
                  num = 0;
              }

              return num;
          }
      }
      static LoggingHelper Logger
      {
          get
          {
              // The logger is created on first use, and the same instance is returned afterwards.
              if( _log == null )
              {
                  _log = new LoggingHelper( "PosterLPHelper" );
              }
              return _log;
          }
      }

  }
}
