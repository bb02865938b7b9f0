/*
 * Drives the capture progress form. It finds the image source the session is currently on, then
 * decides whether to stay on the form while high-res capture runs in the background. While it
 * stays, it relays the scan source's capture events to CaptureProgressEvent as
 * CaptureProgressEventArgs. Every lookup goes through GetCurrentImageSource, which reads the index
 * from the form state and the collection from the task session. Subscription to the scan source is
 * added in MonitorBackgroundCapture and removed on completion or in CaptureComplete, which also
 * navigates on with "continue".
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using System.Windows.Forms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using static Velneto.RetailPlatform.Config.UserModeSettings;

namespace Velneto.PM.Views.Preview
{   
	/// <summary> 
	/// Contains methods which control the navigation logic and populate the state dictionary 
	/// with required information.
	/// </summary>
	public class FormDisplayCaptureProgressController : KioskFormController
	{
		#region  class data
		LoggingHelper m_EventLogger;
		InputSourceFilter _sourceFilter;
		#endregion //class data

		#region Class properties
		/// <summary>
		/// Capture progress event handler
		/// </summary>
		public event CaptureProgressEventHandler CaptureProgressEvent;

		#endregion //class properties

		/// <summary> 
		/// Constructor
		/// </summary>
		/// <param name="navigator"> Instance of Navigator </param>
		public FormDisplayCaptureProgressController(Navigator navigator) : base(navigator)
		{
			m_EventLogger = new LoggingHelper("FormDisplayCaptureProgressController");
		}

		/// <summary>
		/// Resolves the current image source by using the state's CURRENTIMAGEINDEX to pick an
		/// entry from the session's current input source collection, after setting the MIKE
		/// object's type filter. Returns null when the index is missing, negative or unreadable, or
		/// when the entry or its source isn't an IImageSource. Throws when the collection can't be
		/// read or the index is past its end.
		/// </summary>
		[CLSCompliant(false)]
		protected virtual IImageSource GetCurrentImageSource()
		{
			int  currImageSourceIndex    = -1;
			try
			{
				// A missing key leaves the index at -1, which the check below turns into a null
				// result. A stored value that isn't an int makes the cast throw, which also yields
				// null.
				if(base.State.Contains("CURRENTIMAGEINDEX"))
				{
					currImageSourceIndex = (int)base.State["CURRENTIMAGEINDEX"];
				}
			}
			catch(Exception)
			{
				return  null;
			}
			if(currImageSourceIndex < 0)
			{
				return  null;
			}

			IInputSource[]  sources     = null;
			string          sourceName  = null;
			try
			{
				// Any failure in this block, such as a missing session object or state entry, is
				// rethrown wrapped with the method name.
				ISession     aSession      = SessionManager.Instance.GetTaskSession(base.State.TaskId);
				MIKE         aMike         = aSession.GetBusinessObject("mike") as MIKE;
				Hashtable    sessionState  = (Hashtable)aSession.GetBusinessObject("session-state");
				sourceName = (string)sessionState["current-input-source-collection"];

				// Added capability to only display Images or only display Video
				if(base.State.Contains("select-one-filter") && base.State["select-one-filter"] != null)
				{
					// Video sources count only when the video extraction user mode setting is both
					// enabled and not hidden.
					UserModeSetting videoExtractionSetting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
					bool videoExtractionHidden = videoExtractionSetting.Hidden;
					bool videoExtractionEnabled = videoExtractionSetting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED");
					bool UM_ENABLE_APP_SIDE_VIDEO_EXTRACTION = false;
					if(videoExtractionEnabled && !videoExtractionHidden)
					{
						UM_ENABLE_APP_SIDE_VIDEO_EXTRACTION = true;
					}
							
					// The filter value is a comma-separated list. "Image" adds ImageOnly and
					// "Video" adds VideoOnly, and matching is exact and case-sensitive. For
					// example, "Image,Video" with the video setting off gives ImageOnly alone,
					// while "Audio" or "" leaves None.
					_sourceFilter = InputSourceFilter.None;
					string[] types = new string[0];
					string strSelectOneFilter = base.State["select-one-filter"].ToString();
					types = strSelectOneFilter.Split(',');
					for(int i = 0; i < types.Length; ++i)
					{
						if(types[i].Length > 0)
						{
							if (types[i].Equals("Image"))
								_sourceFilter |= InputSourceFilter.ImageOnly;
							if (types[i].Equals("Video"))
							{
								if (UM_ENABLE_APP_SIDE_VIDEO_EXTRACTION)
								{
									_sourceFilter |= InputSourceFilter.VideoOnly;
								}
							}
						}
					}
				}
				else
				{
					// Without a filter in state, only image sources are requested.
					_sourceFilter = InputSourceFilter.ImageOnly;
				}

				// The filter is stored on the session's MIKE object before the sources are fetched
				// by collection name.
				aMike.InputTypesFilter = _sourceFilter;
				sources = aMike.GetSources(sourceName);
			}
			catch(Exception  exception)
			{
				throw  new Exception("FormDisplayCaptureProgressController:GetCurrentImageSource - exception accessing the current input source collection", exception);
			}
			if(sources.Length <= 0)
			{
				if(currImageSourceIndex < 0)
				{
					return  null;
				}
				throw  new Exception("FormDisplayCaptureProgressController:GetCurrentImageSource - current input source collection index = " +
						currImageSourceIndex + " not valid, no input sources defined for collection with name = " + sourceName);
			}
			// Example: with 3 sources, index 3 exceeds the last position 2 and throws, while index
			// 2 selects the last source.
			if(currImageSourceIndex > sources.Length - 1)
			{
				throw  new Exception("FormDisplayCaptureProgressController:GetCurrentImageSource - current input source collection index = " +
						currImageSourceIndex + " is out of range for input sourcecollection with name = " + sourceName + " that contains " +
						sources.Length + " input sources");
			}

			IInputSource  iSource   = sources[currImageSourceIndex];
			if(iSource == null)
			{
				return  null;
			}
			return  iSource.Source as IImageSource;
		}

		/// <summary>
		/// Translates a scan source's capture event into a CaptureProgressEventArgs of the matching
		/// kind and raises CaptureProgressEvent when it has subscribers. Arguments that aren't
		/// DataCaptureEventArgs, and unlisted event types, are ignored.
		/// </summary>
		private void scanSource_DataCaptureEvent(object sender, EventArgs e)
		{
			DataCaptureEventArgs  sourceEvent   = e as DataCaptureEventArgs;
			CaptureProgressEventArgs  progressEvent  = null;
			if(sourceEvent == null)
			{
				return;
			}
			switch(sourceEvent.mCaptureEventType)
			{
				case  DataCaptureEventArgs.CaptureEventType.CaptureStart:	//  From an event, we don't know what the end of progression is going to be
					m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "scanSource_DataCaptureEvent() - (CaptureStart)");
					progressEvent = new CaptureProgressEventArgs(CaptureProgressEventArgs.CaptureProgressEventType.CaptureStarted);
					if(CaptureProgressEvent != null)
					{
						CaptureProgressEvent(this, progressEvent);
					}
					break;
				case  DataCaptureEventArgs.CaptureEventType.CaptureProgress:
					progressEvent = new CaptureProgressEventArgs(CaptureProgressEventArgs.CaptureProgressEventType.CaptureProgress);
					// Only progress events carry an amount, copied straight from the source event.
					progressEvent.ProgressAmount = sourceEvent.mProgress;
					if(CaptureProgressEvent != null)
					{
						CaptureProgressEvent(this, progressEvent);
					}
					break;
				case  DataCaptureEventArgs.CaptureEventType.CaptureError:
					m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "scanSource_DataCaptureEvent() - (CaptureError)");
					progressEvent = new CaptureProgressEventArgs(CaptureProgressEventArgs.CaptureProgressEventType.CaptureError);
					if(CaptureProgressEvent != null)
					{
						CaptureProgressEvent(this, progressEvent);
					}
					break;
				case  DataCaptureEventArgs.CaptureEventType.CaptureComplete:
					m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "scanSource_DataCaptureEvent() - (CaptureComplete)");
					// On completion the handler removes itself from the current source, looked up
					// again rather than taken from sender, so no later capture events reach this
					// controller.
					IScanImageSource  scannerSource   = (IScanImageSource)GetCurrentImageSource();
					scannerSource.DataCaptureEvent -= new DataCaptureEventHandler(this.scanSource_DataCaptureEvent);
					progressEvent = new CaptureProgressEventArgs(CaptureProgressEventArgs.CaptureProgressEventType.CaptureComplete);
					if(CaptureProgressEvent != null)
					{
						CaptureProgressEvent(this, progressEvent);
					}
					break;
				default:
					break;
			}
		}
		private void scanSource_WriteFileEvent(object sender, WriteFileEventArgs e)
		{
		}
		#region  public methods

		/// <summary>
		/// Reads the order id from the session's order accessor each time it is used and converts
		/// it to int. It is passed to WriteDataToFile.
		/// </summary>
		private int  CurrOrderID
		{
			get
			{
				ISession aSession        = SessionManager.Instance.GetTaskSession(base.State.TaskId);
				IOrderAccessor  orderAccessor  = (IOrderAccessor)aSession.GetBusinessObject("order-accessor");
				return (int)orderAccessor.Order.Id;
			}
		}


		/// <summary> 
		/// Initializes the form.
		/// </summary>
		/// <returns> ViewChange indicating success or failure </returns>
		/// <remarks />
		public ViewChange  InitializeKioskFormView()
		{
			// Capture flow is set to change display only after all HiRes data is captured -OR- the 
			// current image source data is an actual file when we get to this point.
			// We must branch the flow directly to the next form if this has already been done,
			// because the capture progress form will not exist to handle the progress events.
			bool  transitionNow   = true;
			IImageSource  imageSource   = GetCurrentImageSource();
			// Sources that can't report background capture status go straight on to the next form.
			if(imageSource != null && imageSource is IMonitorBackgroundCapture)
			{
				IMonitorBackgroundCapture  monitor    = (IMonitorBackgroundCapture)imageSource;
				// Stay on the progress form while either the in-memory or the file high-res copy
				// is Retrieving or Completed. Any other status, such as Retrieved, moves on at
				// once.
				if((monitor.HiResMemoryStatus == HiResImageDataStatus.Retrieving) ||
						(monitor.HiResMemoryStatus == HiResImageDataStatus.Completed) ||
						(monitor.HiResFileStatus == HiResImageDataStatus.Completed) ||
						(monitor.HiResFileStatus == HiResImageDataStatus.Retrieving))
				{
					m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "InitializeKioskFormView() - false");
					transitionNow = false;
				}
				else
				{
					m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "InitializeKioskFormView() - true");
					transitionNow = true;
				}
			}
			if(transitionNow)
			{
				this.CaptureComplete();
			}
			// NoChange keeps the progress form shown. Normal follows the navigation that
			// CaptureComplete has already started.
			return (transitionNow == false) ? ViewChange.NoChange : ViewChange.Normal;
		}

		/// <summary>
		/// Returns true only when the current source is both a background-capture monitor and a
		/// scan source, and either high-res copy is still Retrieving. In that case it also
		/// subscribes to the source's capture events, so completion arrives through
		/// scanSource_DataCaptureEvent. Every other case returns false without leaving a
		/// subscription.
		/// </summary>
		public bool  MonitorBackgroundCapture()
		{
			bool  notComplete   = false;
			IImageSource  imageSource   = GetCurrentImageSource();
			IMonitorBackgroundCapture  monitor    = imageSource as IMonitorBackgroundCapture;
			if(monitor != null)
			{
				IScanImageSource  scannerSource   = imageSource as IScanImageSource;
				if(scannerSource != null)
				{
					m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MonitorBackgroundCapture(),  monitor.HiResMemoryStatus =" + monitor.HiResMemoryStatus.ToString() + ",  monitor.HiResFileStatus =" + monitor.HiResFileStatus.ToString());

					if ((monitor.HiResMemoryStatus == HiResImageDataStatus.Retrieving) ||
						(monitor.HiResFileStatus == HiResImageDataStatus.Retrieving))
					{
						// Register to receive events
						scannerSource.DataCaptureEvent += new DataCaptureEventHandler(this.scanSource_DataCaptureEvent);
						
						// The status is read again after subscribing, because capture may have
						// finished in between. If it has, the new subscription is removed and
						// false is returned, since no completion event would follow.
						if ((monitor.HiResMemoryStatus == HiResImageDataStatus.Retrieving) ||
						   (monitor.HiResFileStatus == HiResImageDataStatus.Retrieving))
						{
							m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MonitorBackgroundCapture() - true");
							notComplete   = true;
						}
						else
						{
							m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MonitorBackgroundCapture() - false 1");
							scannerSource.DataCaptureEvent -= new DataCaptureEventHandler(this.scanSource_DataCaptureEvent);
							notComplete   = false;
						}
					}
					else if (monitor.HiResFileStatus == HiResImageDataStatus.Retrieving)
					{
						m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MonitorBackgroundCapture() - false 2");
						notComplete   = false;
					}
					else
					{
						m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MonitorBackgroundCapture() - false 3");
						notComplete   = false;
					}
				}
				else
				{
					m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MonitorBackgroundCapture() - false 4");
					notComplete   = false;
				}
			}
			else
			{
				m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MonitorBackgroundCapture() - false 5");
				notComplete   = false;
			}
			return  notComplete;
		}

		/// <summary>
		/// Unsubscribes from the current scan source, logging any failure instead of propagating
		/// it. It then navigates with "continue" in every case, so the flow moves on even when the
		/// source can't be resolved.
		/// </summary>
		public void  CaptureComplete()
		{
			try
			{
				IImageSource  iImageSource   = GetCurrentImageSource();
				if(iImageSource != null)
				{
					if(iImageSource is IScanImageSource)
					{
						((IScanImageSource)iImageSource).DataCaptureEvent -= new DataCaptureEventHandler(this.scanSource_DataCaptureEvent);
					}
				}
			}
			catch(Exception   exception)
			{
                // The exception is logged in full through string concatenation, not just its
                // message.
                m_EventLogger.LogErr("Exception disconnecting from the data capture event for a scan image source, message = " + exception);
			}
			Navigator.Navigate("continue");
		}

		/// <summary>
		/// Returns false only when no current image source can be resolved. Data is written to file
		/// for the current order only when the in-memory high-res copy is Retrieved and the source
		/// has no CopiedFileName yet, so a source that already has a copied file is not written
		/// again.
		/// </summary>
		public bool   CompleteCaptureProcessing()
		{
			bool  complete  = true;
			IImageSource  imageSource   = GetCurrentImageSource();
			if(imageSource != null)
			{
				m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "CompleteCaptureProcessing() - true");
				bool storeCapturedImageToFile = false;
				IMonitorBackgroundCapture  monitor    = imageSource as IMonitorBackgroundCapture;
				if((monitor != null) && (monitor.HiResMemoryStatus == HiResImageDataStatus.Retrieved))
				{
					storeCapturedImageToFile = true;
				}
				if(imageSource.CopiedFileName == null)
				{
					if(storeCapturedImageToFile)
					{
						imageSource.WriteDataToFile(CurrOrderID, true);
					}
				}
			}
			else
			{
				m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "CompleteCaptureProcessing() - false");
				complete    = false;
			}
			return  complete;
		}

		/// <summary>
		/// Returns the monitor's high-res capture error text, or null when the current source
		/// doesn't support background-capture monitoring or can't be resolved.
		/// </summary>
		public string   CaptureError()
		{
			string  captureError    = null;
			IImageSource  imageSource   = GetCurrentImageSource();
			IMonitorBackgroundCapture  monitor    = imageSource as IMonitorBackgroundCapture;
			if(monitor != null)
			{
				m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "CaptureError()");
				captureError	= monitor.HiResCaptureError;
			}
			return  captureError;
		}
		#endregion  public methods
	}
}
