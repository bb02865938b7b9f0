/*
 * Decides whether to warn the customer that not every file on the capture media will be picked up.
 * MIKE's input type filter is temporarily replaced by one built from State["input-file-types"].
 * The sources are then read from the archive collection, or else the current collection, named in
 * session state, and the saved filter is restored afterwards. The dialog appears for a PTPDEVICE
 * capture device, or when fewer sources were found than the device reports files.
 * DisplayedMessageText adds or strips the retailer CD suffix on the message key.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;

namespace Velneto.PM.Views.Output.CD
{
	/// <summary>
	/// Dialog shown in Dump and Run application while loadinf CD in CD Writer drive
	/// </summary>
	public class DumpNRunWarningDialogController : KioskFormController, FormDialog.IController, FormDialog.IController4
	{
		private LoggingHelper mLog = null;
		private string MessagetobeDisplayed;
		
		public DumpNRunWarningDialogController( Navigator navigator ) : base ( navigator )
		{
			mLog = new LoggingHelper("DumpNRunWarningDialogController");
		}
		
		public	ViewChange InitializeKioskFormView()
		{
            try
            {
                ISession		session = SessionManager.Instance.GetTaskSession(State.TaskId);
                Hashtable		hSt		= (System.Collections.Hashtable) session.GetBusinessObject("session-state");
                MIKE			mike	= session.GetBusinessObject( "mike" ) as MIKE;
	
				InputSourceFilter filter = mike.InputTypesFilter;
            	InputSourceFilter filterValue = 0;

            	// A list such as "Audio,Video" gives Audio | Video. Names outside the five checked
            	// are skipped, so a list of only unknown names leaves the filter at zero.
            	if (State.Contains("input-file-types"))
				{
    	            string filetypes = State["input-file-types"] as string;
        	    	string[] fileTypeArray = filetypes.Split(new char[] { ',' });
					
	                foreach(string type in fileTypeArray)
	                {
	                    if( "Audio" == type )
	                    {
	                        filterValue |= InputSourceFilter.Audio;
	                    }
	                    else if( "Generic" == type )
	                    {
	                        filterValue |= InputSourceFilter.Generic;
	                    }
	                    else if( "Image" == type )
	                    {
	                        filterValue |= InputSourceFilter.Image;
	                    }
	                    else if( "Video" == type )
	                    {
	                        filterValue |= InputSourceFilter.Video;
	                    }
	                    else if( "All" == type )
	                    {
	                        filterValue |= InputSourceFilter.AUV;
	                    }
	                }
				}
				else
				{
					// Without the state entry, Generic files are left out of the count.
					filterValue = InputSourceFilter.Audio | InputSourceFilter.Video | InputSourceFilter.Image;
				}
   				
   				// Must be set before GetSources so the source count reflects the chosen types. It
   				// is put back straight after the sources are read.
   				mike.InputTypesFilter = filterValue;
                
				IInputSource[] sources;
				if (hSt.Contains("archive-input-source-collection"))
                {
                    sources = mike.GetSources((string)hSt["archive-input-source-collection"]);
                }
                else
                {
                    sources = mike.GetSources((string)hSt["current-input-source-collection"]);
                }
				
	
				// restore the filter settings
                mike.InputTypesFilter = filter;
                
                // The same session-state name is used both for the PTPDEVICE comparison and for
                // looking up the device in DeviceManager.
                string currentCapturedevice = hSt["current-capture-device"].ToString();

				// If the capture device is PTPDEVICE, the dialog is always shown.
				IFileCaptureDevice ifileCaptureDevice = (IFileCaptureDevice)DeviceManager.Instance.GetDevice(currentCapturedevice);

				
				if ( currentCapturedevice.ToString() == "PTPDEVICE" ) // ptp Device Explorer 
				{
					return ViewChange.Show;
				}
				else if (sources.Length < ifileCaptureDevice.TotalFilesOnMedia)
				{
					// Fewer input sources than files on the media
					return ViewChange.Show;
				}
				else
				{
					// All files on the media are available as input sources
					return ViewChange.DoNotShow;
				}
			}
			catch ( Exception exception )
			{
                mLog.LogErr("Exception while trying to determine whether to show the view, exception message = " + exception.Message);
				// Unlike the other dialogs here, an error shows the warning rather than skipping
				// it.
				return ViewChange.Show;
			};
		}

		#region IController Members

		//Part of the standard dialog controller pattern
		public string[] GetMessageArgs() { return null; }
		//Part of the standard dialog controller pattern
		public bool ShouldShowButton(int index, string labelKey) { return true; }

        /// <summary>
        /// Every button leads to "continue".
        /// </summary>
        public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
			Navigate( "continue" );
		}

		#endregion 
		#region IController4 Members

		public string DisplayedMessageText
		{
			get
			{
				return MessagetobeDisplayed;
			}
			set
			{
				RetailerCDHelper retailCD = new RetailerCDHelper ();

				//Message activity template we will get the value as SavemyPicturestoCD_<RetailerCD> for retailer cd . we need to strip it off
				if (value.EndsWith("_RetailerCD")) 
				{
					// Strips the suffix so it is never doubled. "SavemyPicturestoCD_RetailerCD"
					// becomes "SavemyPicturestoCD" and gets the suffix back only if a retailer CD
					// was requested for this task.
					value = value.Remove(value.Length - "_RetailerCD".Length);
				}
				
				//support for RETAILERCD and RETAILERARCHIVECD 
				if (retailCD.RetailerCDRequested (State.TaskId))
				{
					MessagetobeDisplayed = value + "_RetailerCD";
				}
				else
				{
					MessagetobeDisplayed = value;
				}
			}
		}
	}
	#endregion
}
