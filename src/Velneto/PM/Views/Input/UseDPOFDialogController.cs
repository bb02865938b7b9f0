using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using static Velneto.PM.CommonForms.FormDialog;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.Input
{
  public class UseDPOFDialogController: KioskFormController
  , IController
  {
    private ICaptureDevice _device = null;
    private DPOFSupport _dpofHelper = null;
    private bool _showForm = true;

    public UseDPOFDialogController( Navigator navigator )
      : base(navigator)
    {
      _dpofHelper = new DPOFSupport();
    }

    public ViewChange InitializeKioskFormView()
    {
      string bypass = State["UseDPOFDialog.bypass"] as string;

      if ( bypass != null && bypass.Equals("true") )
      {
        _showForm = false; // setting directly to avoid more processing
      }

      if ( _showForm )
        _showForm = Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled( "UM_DPOF_ENABLED" );

      // custom options is current behaviour if we don't have a devices
      if ( _showForm ) 
      {
        // retrieve session state
        ISession session = SessionManager.Instance.GetTaskSession(State.TaskId );
        System.Collections.Hashtable sessionOptions = (System.Collections.Hashtable)session.GetBusinessObject("session-state");

        // get the current capture device
        string devicename = (string) sessionOptions["current-capture-device"];
        if (devicename != null && devicename.Length > 0)
        {
          try 
          {
            _device = (ICaptureDevice)DeviceManager.Instance.GetDevice(devicename);
          }
          catch 
          {
          }
        }
        
        //test new device
        if ( _device != null )
        {
          if ( _device is IFileCaptureDevice )
          {
            _showForm = MediaContainsValidDPOFFile();

          }
          else
          {
            // does not contain a file capture 
            _showForm = false;
          }
        }
      } // end if ( _showForm )

      if ( !_showForm )
      {
        return ViewChange.PushCurrentView;
      }

      return ViewChange.ShowView;

    }

    public string[] GetMessageArgs()
    {
      // So far no wrapping of any text
      return null;

    }

    public void ThinkAndNavigate( ViewSettings settings, int buttonpressed )
    {
      // if showing then it's always the 2 button look not all 4
      if ( _showForm && buttonpressed == 1 ) // yes
      {
        // DPOF was accepted.  Therefore, update the batch information
        UpdateProducts();

        this.Navigate( "UsePrintOrderOptions" );
        return;

      }

      this.Navigate( "UseCustomOptions" );
    }



    private bool MediaContainsValidDPOFFile()
    {
      return _dpofHelper.PrintOrderExists( _device as IFileCaptureDevice );
    }

    private void UpdateProducts()
    {
      Hashtable dpof_order_hashtable = _dpofHelper.GetPrintOrder();

      // If no order is to be found, just get out of here.
      if ( dpof_order_hashtable == null ||
        dpof_order_hashtable.Count == 0 )
        return;

      BatchInformation batch = null;
      if ( !State.Contains( "batch-information" ) )
      {
        batch = new BatchInformation( State );
        State[ "batch-information" ] = batch;
      }
      else
      {
        batch = State[ "batch-information" ] as BatchInformation;
      }
      
      // Lookup each batch entry in the dpof order.
      // Update quantity based on the DPOF order - Quantity entry.
      int num_sources = batch.NumberOfSources;

      for ( int source_index = 0; source_index < num_sources; ++source_index )
      {
        string file_name = batch.GetProductFilename( source_index );

        // already verified the existance of the DPOF order
        if ( dpof_order_hashtable.Contains( file_name ) )
        {
          // Update quantity for $file_name
          short quantity = (short)dpof_order_hashtable[ file_name ];
          batch.SetProductQuantity( source_index, quantity );
        }
      }
    }
  }
}
