/*
 * Runs a kiosk screen where the customer names the make of a tethered phone, or where a connected
 * device is detected and its make chosen automatically. On entry, EnteringForm reads shared State:
 * a document-print flow passes once through the "Android" view and then goes back, and an earlier
 * autodetect replays the stored choice. Otherwise it subscribes to the media detection device.
 * When media arrives, the handler unsubscribes, reads the tethered device name and navigates to
 * "Apple" or "Android". The overridden handlers and NavigateToNextView share a one-shot gate that
 * EnteringForm reopens, so only the first of them proceeds on each visit.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.FileCaptureDevice;

namespace Velneto.PM.Views.Instructions
{
  public class FormSelectTetheredPhoneMakeController : KioskFormController, FormSelectTetheredPhoneMake.IController
  {
    private ViewSettings mViewSettings;
    private IMediaDetectionDevice _mediaDetection;
    private bool _mediaDetected;
    private ITetheredCaptureDevice _tetheredInputDevice;
    private bool _apple;
    private bool _actionHandled;
    private LoggingHelper _log = new LoggingHelper("FormSelectTetheredPhoneMakeController");
    private bool excludeWindowsPhone = true;
    private object _actionHandledLock = new object();

    public FormSelectTetheredPhoneMakeController(Navigator navigator)
      : base(navigator)
    {
      try
      {
        // Only the first media detection device is used. An empty array throws here and lands in
        // the catch.
        IDevice[] devices = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevices(typeof(IMediaDetectionDevice));
        _mediaDetection = (IMediaDetectionDevice)devices[0];
        _tetheredInputDevice = (ITetheredCaptureDevice)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("PTPDEVICE");
      }
      catch (Exception)
      {
        _log.LogWarn("Failed to retrieve media detection device");
        _mediaDetection = null;
      }
    }

    public override void HandleAction()
    {
      // Reading PermissionToHandleAction closes the gate, so a second handler call on this visit
      // returns here.
      if (!PermissionToHandleAction)
        return;

      base.HandleAction();
    }

    public override void HandlePrevious()
    {
      if (PermissionToHandleAction)
        base.HandlePrevious();
    }

    public override void HandleTimeout()
    {
      if (PermissionToHandleAction)
        base.HandleTimeout();
    }

    public override bool HandleStartOver()
    {
      if (!PermissionToHandleAction)
        return false;

      return base.HandleStartOver();
    }

    public void KioskViewRemoved()
    {
      StopMediaDetection();
    }

    public virtual void EnteringForm()
    {
      // Reopens the one-shot gate for this visit.
      _actionHandled = false;

      // A second entry in the document flow lands here: the flag set below on the first entry is
      // removed and the screen goes back.
      if (State["IN_DOCUMENT_SERVICE"] != null && (bool)State["IN_DOCUMENT_SERVICE"])
      {
        State.Remove("IN_DOCUMENT_SERVICE");
        HandlePrevious();
        return;
      }
      else if (DocumentForm())
      {
        SetStateValue("IN_DOCUMENT_SERVICE", true);
        NavigateToNextView("Android");
        return;
      }

      // On a return after autodetect, media-auto-detect is set to "false" so StartMediaDetection
      // will not subscribe again. The stored make is replayed without passing the gate.
      if (State.Contains("PTP_AUTODETECT") && State.Contains("MANUFACTURER_CHOICE"))
      {
        State["media-auto-detect"] = "false";
        Navigate((string)State["MANUFACTURER_CHOICE"]);
        return;
      }

      State["media-auto-detected"] = "false";
      _mediaDetected = false;
      StartMediaDetection();
    }

    /// <summary>
    /// Overwrites a key that is already present instead of calling Add, so a repeated visit does
    /// not add the same key twice.
    /// </summary>
    private void SetStateValue(string key, object value)
    {
      if (State.Contains(key))
      {
        State[key] = value;
        return;
      }
      State.Add(key, value);
    }

    public virtual void NavigateToNextView(string make)
    {
      if (PermissionToHandleAction)
      {
        // Stores the make so that a later entry marked PTP_AUTODETECT can navigate to it again.
        SetStateValue("MANUFACTURER_CHOICE", make);
        Navigate(make);
      }
    }

    public void NavigatePrevious()
    {
      // Calls the base directly, bypassing the one-shot gate.
      base.HandlePrevious();
    }

    public virtual ViewSettings vs
    {
      get { return mViewSettings; }
      set { mViewSettings = value; }
    }

    protected void events_MediaDetectedEvent()
    {
      _log.LogInfo("Media detected");
      _mediaDetected = true;
      // Unsubscribes before navigating, so further detection events do not trigger this handler
      // again.
      StopMediaDetection();
      _tetheredInputDevice.FetchDeviceInformation();
      HandleAutoDetection();
    }

    private void HandleAutoDetection()
    {
      State["media-auto-detect"] = "false";
      string deviceName = _tetheredInputDevice.TetheredDeviceName;
      // The match on "Apple" is case-sensitive. A null name or any other name leads to "Android".
      _apple = deviceName != null && deviceName.IndexOf("Apple") >= 0;

      SetStateValue("PTP_AUTODETECT", true);
      if (_apple)
        NavigateToNextView("Apple");
      else
        NavigateToNextView("Android");
    }

    private void StopMediaDetection()
    {
      IMediaDetectEvents events = _mediaDetection as IMediaDetectEvents;
      if (events != null)
      {
        events.MediaDetectedEvent -= new MediaDetectedEventHandler(events_MediaDetectedEvent);
        _mediaDetection.StopMediaDetection();
        return;
      }
      _log.LogWarn("Failed to retrieve media detection event!!");
    }

    private void StartMediaDetection()
    {
      if (State.Contains("media-auto-detect"))
      {
        string autoDetect = State["media-auto-detect"] as string;
        if (autoDetect != null && autoDetect.ToLower() == "false")
          return;
      }

      // Detection runs only when the navigator attribute is "true" in any case. mViewSettings must
      // be assigned before EnteringForm reaches this line.
      string allow = mViewSettings.Navigator.GetAttribute("AllowMediaDetection", "");
      if (allow != null && allow.ToLower() == "true")
      {
        IMediaDetectEvents events = _mediaDetection as IMediaDetectEvents;
        if (events == null)
        {
          _log.LogWarn("Failed to retrieve media detection event!!");
          return;
        }
        events.MediaDetectedEvent += new MediaDetectedEventHandler(events_MediaDetectedEvent);
        _mediaDetection.StartMediaDetection(null, "PTPDEVICE");
      }
    }

    public virtual bool ShowVerifyStartOver
    {
      get
      {
        if (mViewSettings == null)
          return true;

        string verify = mViewSettings.Navigator.GetAttribute("VerifyStartOver", "");
        // Only "false" and "False" hide the confirmation, so "FALSE" still returns true.
        if (verify != null && (verify.Equals("false") || verify.Equals("False")))
          return false;

        return true;
      }
    }

    public bool ExcludeWindowsPhone
    {
      set { excludeWindowsPhone = value; }
    }

    private bool PermissionToHandleAction
    {
      get
      {
        // The lock makes the test-and-set atomic, so concurrent callers such as the detection
        // event and a user action cannot both pass.
        lock (_actionHandledLock)
        {
          if (_actionHandled)
            return false;

          _actionHandled = true;
          return true;
        }
      }
    }

    /// <summary>
    /// Returns true only when State holds an "application-name" whose text is "DocumentToPrint". A
    /// null State or a missing key logs a warning and returns false, and an exception is logged and
    /// also yields false.
    /// </summary>
    public bool DocumentForm()
    {
      bool result = false;
      try
      {
        if (State != null)
        {
          if (State.Contains("application-name"))
          {
            if (State["application-name"] != null && State["application-name"].ToString() == "DocumentToPrint")
              result = true;
          }
          else
          {
            _log.LogWarn("DocumentForm: The State data has no entry with key 'application-name'.");
          }
        }
        else
        {
          _log.LogWarn("DocumentForm: No State object to work with.");
        }
      }
      catch (Exception e)
      {
        _log.LogErr("DocumentForm: exception during processing, exception = {0}", e);
        result = false;
      }
      return result;
    }
  }
}
