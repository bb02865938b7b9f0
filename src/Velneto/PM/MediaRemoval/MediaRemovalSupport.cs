using System;
using System.Collections;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;


namespace Velneto.PM.MediaRemoval
{
	public class MediaRemovalSupport
	{
    private static LoggingHelper _log;
    private static Guid _sessionId = Guid.Empty;
    private static string _fileName = null;

    private static void Initialize(State state)
    {
      ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);

      _log = new LoggingHelper("MediaRemovalSupport");

      if (session == null)
      {
        _log.LogErr("Session is null in Initialize");
        return;
      }

      _sessionId = session.SessionId;
      _fileName = null;

      MIKE mike = session.GetBusinessObject("mike") as MIKE;

      if (mike == null)
      {
        _log.LogErr("No Mike Object");
        return;
      }

      string[] sourceCollections = mike.EnumInputSourceCollections();
      if (sourceCollections.Length == 0)
      {
        _log.LogErr("Source collections length is 0");
        return;
      }

      Hashtable sessionState = session.GetBusinessObject("session-state") as System.Collections.Hashtable;

      // make sure there is something in the session state to tell us which source collection we are 
      // working with (select pics/ select new/ select option )
      if (!sessionState.Contains("current-input-source-collection"))
      {
        _log.LogErr("current-input-source-collection is not in the session state");
        return;
      }

      // get the current source collection from the session state
      string currentSourceCollectionName = sessionState["current-input-source-collection"].ToString();

      // check that we have the source collection
      IInputSourceCollection currentSourceCollection = mike.GetInputSourceCollection(currentSourceCollectionName);
      if (currentSourceCollection == null)
      {
        _log.LogErr("source collection is null");
        return;
      }

      if (currentSourceCollection.NumberOfInputSources == 0)
      {
        _log.LogErr("current-input-source-collection is not in the session state");
        return;
      }

      // find out which input source we need to check
      // the best way to do that would be to find the product instance with focus 
      // (which shows up as the selected product when a dialog is active)
      // if we have that we can find the 'then' current product item for that product instance
      // then we can get the input source from that.
      // the problem with that is that in the end, it doesn't matter which product instance 
      // if we are making the wrong assumption - like when we are in a mixed photobook 
      // working on the 2nd product instance as selected from the Repeat evens panel
      // we need to know that the media removed dialog came from the product selection screen
      // so we can make the product selection screen go away if we think the media is gone.
      IInputSource currentSource = currentSourceCollection[0];

      //if this is an IPR, return NULL, so that we do not think that the photos have been removed
      _fileName = currentSource.Source is IIPRImageSource ? null : currentSource.Source.OriginalFileName;
    }

    /// <summary>
    /// Checks to see if the source for the current selection is gone, by checking the
    /// OriginalPathName of the first input source.  We are not sure if this is going to be
    /// the best way for everything, but we have to start somewhere
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public static bool MediaIsGone(State state)
    {
      Initialize(state);

      // this happens for ipr
      if (_fileName == null)
      {
        return (false);
      }

      bool fileExists = File.Exists(_fileName);

      if (fileExists == false)
      {
        _log.LogErr(string.Format("MediaIsGone: File.Exists({0}) returned false", _fileName));
      }
      return (fileExists == false);
    }

    // all calls to these methods have to be wrapped in a try/catch in the case something in the 
    // chain falls over, we don't want the kiosk to come crashing down..
    public static void StopCopyingFiles(State state)
    {
      ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
      if(session == null)
      {
        return;
      }

      MIKE mike = session.GetBusinessObject("mike") as MIKE;
      if (mike == null)
      {
        return;
      }

      mike.BackgroundFileCopyingActive = false;
    }

    public static void ResumeCopyingFiles(State state)
    {
      ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
      if (session == null)
      {
        return;
      }

      MIKE mike = session.GetBusinessObject("mike") as MIKE;
      if (mike == null)
      {
        return;
      }

      mike.BackgroundFileCopyingActive = true;
    }

    // Hack to work around bug that happens in this order
    // Insert card and select pics from an LF from another 5k (from the public folder)
    // insert another card
    // remove the first card
    // select more pics with media removal dialog
    // enter answer photos
    // cancel this dialog
    // Now since mike wanted to get rid of the media removal dialog he removed the inputsources from
    // the wrong source collection.  This was causing problems when i got it to work in the CD-Rom case
    public static void ResubmitSourcesForCopying(State state)
    {
      ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
      if (session == null)
      {
        return;
      }

      MIKE mike = session.GetBusinessObject("mike") as MIKE;
      if(mike == null)
      {
        return;
      }

      IProductInstance[] selectedProducts = mike.GetSelectedProducts();
      if (selectedProducts != null)
      {
        for (int i = 0; i < selectedProducts.Length; i++)
        {
          IProductInstance currentProductInstance = selectedProducts[i];

          if (currentProductInstance != null)
          {
            IProductItem[] items = currentProductInstance.GetProductItems();

            if (items != null)
            {
              for (int j = 0; j < items.Length; j++)
              {
                IProductItem item = items[j];

                IInputSource source = item.InputSource;

                if (source != null)
                {
                  mike.SetupToCopyFileForSource(source);
                }
              }
            }
          }
        }
      }
    }
	}
}
