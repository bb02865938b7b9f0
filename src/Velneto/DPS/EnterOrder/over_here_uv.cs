using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using OLD_BusinessObjects = Velneto.RetailPlatform.BusinessObjects;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ShoppingCart;

using Velneto.DPS.AppObjects;

using Velneto.PM.AppObjects;

namespace Velneto.DPS.EnterOrder
{
  /// <summary>
  /// Enumeration of the input file retrieval success/failure state.
  /// </summary>
  public enum FileInputResults
  {
    /// <summary>
    /// The method has retrieved the files on the bus.
    /// </summary>
    ImagesFound,

    /// <summary>
    /// The method has not retrieved the files due to no files on the bus or all
    /// images were not found on the bus.
    /// </summary>
    ImagesNotFound,

    /// <summary>
    /// The method has cancled the search on the bus.
    /// </summary>
    DeviceSearchCancelled,

    // the search controller's (161 FromSearchInputMediaController) name of a search that found the images
    Success = ImagesFound
  }

  /// <summary>
  /// Class containing data about the FileInputDeviceProgress event.
  /// </summary>
  public class FileInputEventArgs : EventArgs
  {
    int _percentComplete;
    int _imagesFound;

    /// <summary>
    /// Constructor for FileInputEventArgs.
    /// </summary>
    /// <param name="percentComplete">Integer percentage of total devices checked.</param>
    /// <param name="imagesFound">Number of source images found.</param>
    internal FileInputEventArgs(int percentComplete, int imagesFound)
    {
      _percentComplete = percentComplete;
      _imagesFound = imagesFound;
      return;
    }

    /// <summary>
    /// Integer percentage of total devices checked.
    /// </summary>
    public int PercentComplete
    {
      get { return _percentComplete; }
    }

    /// <summary>
    /// Number of source images found.
    /// </summary>
    public int ImagesFound
    {
      get { return _imagesFound; }
    }
  }

  /// <summary>
  /// Interface for ICaptureComplete which must be implemented by
  /// pages which want image capture complete events.
  /// </summary>
  public interface ICaptureComplete
  {
    event CaptureCompleteDelegate OnCaptureComplete;
  }

  public delegate void CaptureCompleteDelegate();

  /// <summary>
  /// Handler delegate for a device progress notification event.
  /// </summary>
  /// <param name="fileInput">Object that can be cast as an IFileInput object reference.</param>
  /// <param name="args">FileInputEventArgs class object.</param>
  public delegate void FileInputDeviceProgressHandler(object fileInput, FileInputEventArgs args);

  /// <summary>
  /// Interface for IFileInput.
  /// </summary>
  /// <remarks>
  /// Classes that implement this interface can be used by the SelectUploadMethodPage class, eg FileInput,
  /// PassportPhotoInput.
  /// </remarks>
  public interface IImageFileInput
  {
    /// <summary>
    /// Event that is fired as a device completes its search.
    /// </summary>
    event FileInputDeviceProgressHandler OnFileInputDeviceProgress;

    /// <summary>
    /// Method used to retrieve the input images.
    /// </summary>
    /// <param name="imageSources">List of ISource objects.</param>
    /// <returns>FileInputResults enum value which indicates failure or success.</returns>
    FileInputResults GetInputImages(out ArrayList imageSources);

    /// <summary>
    /// Method used to abort searching for images (when a card is inserted).
    /// </summary>
    void Cancel();

    /// <summary>
    /// This method will return the onramp edit name based on the given image processing enum value.
    /// It's read from a Config database.
    /// </summary>
    /// <param name="kptValue"></param>
    /// <returns>Name of the onramp edit.</returns>
    string OnRampEditName(Velneto.RetailPlatform.BusinessObjects.ImageProcessing kptValue);
  }

  /// <summary>
  /// This class used to do everything needed to accomplish the FileInput function.  This is searching all
  /// of the capture devices that are setup to read file/folder inputs.  The two main places this is
  /// accessed are SelectUploadMethod2 and PassportPhotoInput.
  /// </summary>
  public class ImageFileInput: IImageFileInput
  {
    #region Members
    bool _cancel = false;
    static Dictionary<ImageProcessing, string> _imageProcessingToOnRampEditMap = null;
    object _lock;
    LoggingHelper _log = null;
    int _orderId = -1;
    string _onRampEnhanceMode = null;
    State _state;
    #endregion

    #region Enums & Constants

    const string _CFG_IMAGE_PROCESSING_TO_ONRAMP_EDIT_MAP_PATH = @"ImageProcessingPrivate\ImageProcessingToOnRampEditMap";
    const string _CFG_ON_RAMP_EDIT_NAME_VALUE_NAME = "OnRampEditName";
    const string _LOGGING_SOURCE = "DPSFileInput";
    const string _LOGGING_CLASS = "ImageFileInput";
    const string _CART_ATTRIB_IMAGE_PROCESSING = "ImageProcessing";
    const int _NO_ORDER_ID = -1;
    #endregion

    #region Constructors & Destructors
    /// <summary>
    /// Default constructor.
    /// </summary>
    internal ImageFileInput(State state, int orderId)
    {
      _orderId = orderId;
      _cancel = false;
      _lock = new object();
      _state = state;

      if (_imageProcessingToOnRampEditMap == null)
      {
        SetupImageProcessingToOnRampEditNameMap();
      }
      return;
    }
    #endregion

    #region IFileInput Members

    /// <summary>
    /// Event that is fired as a device completes its search.
    /// </summary>
    public event FileInputDeviceProgressHandler OnFileInputDeviceProgress;

    /// <summary>
    /// Method used to abort searching for images (when a card is inserted).
    /// </summary>
    public void Cancel()
    {
      System.Threading.Monitor.Enter(_lock);
      _cancel = true;
      Log.LogDebug($"ImageFileInput . Cancel --> Cancel set.");
      System.Threading.Monitor.Exit(_lock);
      return;
    }


    /// <summary>
    /// Method to find ImageSource objects on the busses is the interface to the Enter Order page.
    /// </summary>
    /// <param name="imageSources">List of ImageSource objects.</param>
    /// <returns>
    /// FileInputResults with value ImagesFound to indicate some images found.  Value ImagesNotFound
    /// to indicate no images were found.  The outbound imageSources value is null in the case
    /// ImagesNotFound is returned.
    /// </returns>
    public FileInputResults GetInputImages(out ArrayList imageSources)
    {
      /// Get a list of image sources from all devices of the required type.
      /// NOTE: If we check all the devices for images and some devices are read together,
      /// the user won't be able to select a card for one device.  Since we need a list of all the 
      /// images from all the devices, then the card will be readby the other device.
      FileInputResults results = CheckAllDevicesForImages(out imageSources);
      if (imageSources == null)
      {
        return results;
      }

      // Make sure that all the files still exist.  For archive CDs a device can be initialized that has no disc inserted
      // and our device discovery would indicate that some files were found.  But with the device not initialized we don't 
      // really know if they still exist or not.  We require the devices to be initialized before attempting to search, 
      // but there is the possibility that a button forced us back into page0.  We 
      // should check that the files we thought were there before, really are still there.  If they aren't there, tell the 
      // caller that no files were found.
      foreach (object source in imageSources)
      {
        if (source is ISource isource)
        {
          if (!File.Exists(isource.OriginalFileName))
          {
            results = FileInputResults.ImagesNotFound;
            imageSources = null;
            break;
          }
        }
      }

      return results;
    }
    #endregion

    #region Public Attributes

    /// <summary>
    /// Gets/Sets the object reference to the DPS logger.
    /// </summary>
    /// <remarks>
    /// This is used internal to the DPS application. External libraries use a LoggingHelper belonging to that library.
    /// </remarks>
    public LoggingHelper Log
    {
      get
      {
        if (_log == null)
        {
          EventSeverity logLevel = EventSeverity.Informational;
          if (Cfg.ValueExists("DPSLogLevels", _LOGGING_SOURCE))
          {
            string Level = Cfg.GetString("DPSLogLevels", _LOGGING_SOURCE);
            logLevel = (EventSeverity)Enum.Parse(typeof(EventSeverity), Level, true);
          }

          _log = new LoggingHelper(_LOGGING_SOURCE, logLevel);
        }

        return _log;
      }

      set { _log = value; }
    }

    /// <summary>
    /// This method will return the onramp edit name based on the given image processing eunm value.
    /// It's read from a Config database. 
    /// </summary>
    /// <param name="kptValue"></param>
    /// <returns>Name of the onramp edit.</returns>
    public string OnRampEditName(ImageProcessing kptValue)
    {
      string name = null;
      if (_imageProcessingToOnRampEditMap.ContainsKey(kptValue))
      {
        name = _imageProcessingToOnRampEditMap[kptValue];
      }
      else
      {
        Log.LogWarn("OnRampEditName - key = " + kptValue.ToString() + " not found in the image processing to on-ramp edit name map");
        name = null;
      }

      return name;
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Method to retrieve data item from the state object provided at initialize
    /// </summary>
    /// <param name="stateName">key used to retreive object from state</param>
    /// <param name="obj">out parameter on object from state, valid only if function returns true</param>
    /// <returns>true of on success, false on failture and must not use out parameters</returns>
    protected bool GetObjectFromState(string stateName, out object obj)
    {
      bool bRC = false;
      obj = null;

      if (_state.Contains(stateName))
      {
        obj = _state[stateName];
        if (obj != null)
          bRC = true;
      }

      return bRC;
    }

    /// <summary>
    /// This method will loop over the CaptureDevice objects in the PV32 application
    /// and get a list of ImageSources from the first device that contains image sources.
    /// </summary>
    /// <param name="imageSources">List of ImageSource objects.</param>
    /// <returns>
    /// ImagesNotFound    - indicates no images were found.  Inbound imageSources value is null in this case.
    /// ImagesFound       - indicates some images found, but not necessarily all of the requested images. 
    /// DeviceSearchCancelled - indicates the device discovery was cancelled before the devices finished the search.
    /// </returns>
    FileInputResults CheckAllDevicesForImages(out ArrayList imageSources)
    {
      imageSources = new ArrayList();

      Velneto.RetailPlatform.DeviceManager.DeviceManager deviceManager = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance;
      Velneto.RetailPlatform.Device.IDevice[] devices = null;

      try
      {
        devices = deviceManager.GetDevices(typeof(FileCaptureDevice));
      }
      catch (Exception ex)
      {
        Log.LogWarn("ImageFileInput . CheckAllDevicesForImages --> " +
          $"There was an error using DeviceManager to get devices. Will init. devices and try again.\nMessage: {ex.Message}");
        deviceManager.InitDevices();
        devices = deviceManager.GetDevices(typeof(FileCaptureDevice));
      }

      // The results default to images not found.
      FileInputResults results = FileInputResults.ImagesNotFound;

      try
      {
        int deviceCount = devices.Length;
        for (int d = 0; d < deviceCount; ++d)
        {
          // Check to see if the search has been cancelled.
          System.Threading.Monitor.Enter(_lock);
          if (_cancel)
          {
            Log.LogDebug($"ImageFileInput . CheckAllDevicesForImages --> Search cancelled (pre-device check).");
            results = FileInputResults.DeviceSearchCancelled;
            System.Threading.Monitor.Exit(_lock);
            break;
          }
          System.Threading.Monitor.Exit(_lock);

          Log.LogDebug("ImageFileInput . CheckAllDevicesForImages --> About to check device for input.\n" +
            $"Device: {devices[d].DeviceName}");

          // Skip FX135
          var batchScanner = BatchScannerHelper.Instance.GetFirstHealthyBatchScanner();
          string batchScannerName = "";
          if (batchScanner != null)
          {
            batchScannerName = batchScanner.DeviceName;
          }
          Log.LogInfo("GetFirstHealthyBatchScanner() returned: " + batchScannerName);
          if (devices[d].DeviceName == "FX135FILMSCANNER" || devices[d].DeviceName == batchScannerName)
          {
            continue;
          }

          // If this is multihead and the other head owns the device, then skip this device.
          if (!MultiheadHelper.IsDPS)
          {
            DeviceHelper devHelper = new DeviceHelper();
            string[] names = { devices[d].DeviceName };
            string[] checkAcquire = devHelper.DeviceAvailable(names);
            if (checkAcquire.Length == 0)
            {
              continue;
            }
          }

          // If it's a USB device and it's not there, then skip this device.
          // TTP 47228, no hardware there message while we wait to see if a CD is going to get inserted.
          if (devices[d] is IThumbDriveCaptureDevice ltDev)
          {
            FileCaptureDevice usbDevice = (FileCaptureDevice)ltDev;
            string inputDrives = usbDevice.InputDrives;
            if (inputDrives == null || (inputDrives.Length <= 0))
            {
              Log.LogWarn("No USB drives were found.");
              continue;
            }
          }

          if (GetImageSourcesFromDevice(devices[d], out imageSources))
          {
            results = FileInputResults.ImagesFound;
          }
          else
          {
            results = FileInputResults.ImagesNotFound;
          }

          // Calculate the percentage of devices done searching, and provide that and the number of images found
          double asDouble = (d + 1.0) / deviceCount;
          asDouble *= 100.0;
          int progress = 0;
          if (imageSources != null)
          {
            progress = imageSources.Count;
          }

          // Send the message to whom ever is listening.
          FileInputEventArgs eventArgs = new FileInputEventArgs(System.Convert.ToInt32(asDouble), progress);
          if (OnFileInputDeviceProgress != null)
          {
            OnFileInputDeviceProgress(this, eventArgs);
          }

          lock (_lock)
          {
            if (_cancel)
            {
              Log.LogDebug($"ImageFileInput . CheckAllDevicesForImages --> Search cancelled (post-device check).");
              results = FileInputResults.DeviceSearchCancelled;
              break;
            }
          }

          // If images were found on a device, consider the search complete.
          if (results == FileInputResults.ImagesFound)
          {
            break;
          }
        }

        if (results != FileInputResults.ImagesFound)
        {
          imageSources = null;
        }
      }
      catch (Exception ex)
      {
        Log.LogErr("Exception occurred while searching for images. {0}", ex.ToString());

        imageSources = null;
        results = FileInputResults.ImagesNotFound;
      } // Of try

      return results;
    }

    /// <summary>
    /// Method used for receiving the CheckForSourcesEvent, which is fired when a capture device has checked for file/folder inputs.
    /// This method doesn't really do anything useful unless an error occurred.
    /// </summary>
    /// <param name="eArgs">CheckForSourcesEventArgs containing information on the events' status.</param>
    void HandleCheckForSourcesEvent(object sender, EventArgs eArgs)
    {
      //Error from capture device located in CheckForSourcesArgs.
      //User must decide if execution is to continue.
      CheckForSourcesEventArgs checkForSourcesEventArgs = (CheckForSourcesEventArgs)eArgs;
      if (checkForSourcesEventArgs._checkForSourcesEventType == CheckForSourcesEventArgs.CheckForSourcesEventType.location)
      {
        System.Threading.Monitor.Enter(_lock);
        System.Threading.Monitor.Pulse(_lock);
        System.Threading.Monitor.Exit(_lock);
      }

      if (checkForSourcesEventArgs._checkForSourcesEventType == CheckForSourcesEventArgs.CheckForSourcesEventType.error)
      {
        Log.LogErr("ImageFileInput . HandleCheckForSourcesEvent --> " +
          $"Error in ICaptureDevice CheckForSources: {checkForSourcesEventArgs._error}.");
      }

      return;
    }

    /// <summary>
    /// Method to get list of image sources from file capture device.
    /// </summary>
    /// <param name="device">Device to query for file/folder inputs.</param>
    /// <param name="imageSources">[outbound] List of ISource objects.</param>
    /// <returns>Flag indicating success (true) or failure (false) to retrieve images.</returns>
    bool GetImageSourcesFromDevice(IDevice device, out ArrayList imageSources)
    {
      imageSources = new ArrayList();

      bool bFoundSources = false;

      try
      {
        RalteVan ralteVan = null;
        string mode;
        if (GetOnRampEnhanceMode(out mode))
        {
          ImageSource.OnRampEnhanceMode = mode;
        }
        else
        {
          Log.LogWarn("ImageFileInput . GetImageSourcesFromDevice --> " +
            $"The on ramp enhance value couldn't be retrieved from state.");
        }

        // 1st: Check for the ICaptureDevice interface.
        // The only device types we care about are the capture devices.
        ICaptureDevice captureDevice = null;
        bool bCheckForSourcesOnSelectedDevise = false;
        if (device is ICaptureDevice)
        {
          captureDevice = (ICaptureDevice)device;
          bCheckForSourcesOnSelectedDevise = true;
        }

        // 2nd: Verify the capture device is healthy.
        if (bCheckForSourcesOnSelectedDevise)
        {
          if (captureDevice.DeviceHealthy)
          {
            bCheckForSourcesOnSelectedDevise = true;

            // 3rd: Determine if the capture device has media.
            if (captureDevice is IRemovableMedia removableMedia)
            {
              if (!removableMedia.CheckForInputMedia())
              {
                Log.LogInfo($"GetImageSourcesFromDevice --> Skipping empty removable media device: {captureDevice.ToString()}");
                bCheckForSourcesOnSelectedDevise = false;
              }
            }
          }
          else
          {
            bCheckForSourcesOnSelectedDevise = false;
          }
        }

        IFileCaptureDevice fileCaptureDevice = device as IFileCaptureDevice;
        // We want to read JPEGs, any File or Folder type can contain JPEGs.
        if (fileCaptureDevice != null && _state.Contains("ThisOrderHasAnArchiveCDInIt"))
        {
          // 9/24/08 requiring the media to be present to allow image enhancements
          if ((string)_state["ThisOrderHasAnArchiveCDInIt"] == true.ToString())
          {
            fileCaptureDevice.FileFilters = Cfg.GetString("FileFolderCaptureDevicePrivate", "ArchiveFileFilters", @"*.jpg;*.jpeg;*.bmp;*.tif;*.tiff;*.pcd;*.avi;*.mpg;*.mpeg;*.mov;*.mp3;*.wav");
          }
          else
          {
            fileCaptureDevice.FileFilters = Cfg.GetString("FileFolderCaptureDevicePrivate", "FileFilters", @"*.jpg;*.jpeg;*.bmp;*.tif;*.tiff");
          }
        }
        else
        {
          fileCaptureDevice.FileFilters = Cfg.GetString("FileFolderCaptureDevicePrivate", "FileFilters", @"*.jpg;*.jpeg;*.bmp;*.tif;*.tiff");
        }

        // the project files (Zaldano) are a digital project order's; Digital is the digital capture, the same source here
        bool bDigitalInputSource = _state.Contains("InputSource") &&
            (string)_state["InputSource"] == InputSource.DigitalProjectCapture.ToString();

        if (bDigitalInputSource)
        {
          fileCaptureDevice.FileFilters = Cfg.GetString("FileFolderCapture", "ZaldanoFileFilters", @"*.dgl");
        }

        // 4th: Initiate a file search.  A reply should come back via the event: CheckForSourcesEvent.
        // We should wait for the event, deliberatly wait and wait again until it's completed.
        if (bCheckForSourcesOnSelectedDevise)
        {
          System.Threading.Monitor.TryEnter(_lock, 1000);
          captureDevice.CheckForSourcesEvent +=
              new CheckForSourcesEventHandler(HandleCheckForSourcesEvent);
          if (captureDevice.CheckForSources())
          {
            System.Threading.Monitor.Wait(_lock);
            bCheckForSourcesOnSelectedDevise = true;
          }
          else
          {
            bCheckForSourcesOnSelectedDevise = false;
          }
          System.Threading.Monitor.Exit(_lock);
          captureDevice.CheckForSourcesEvent -=
              new CheckForSourcesEventHandler(HandleCheckForSourcesEvent);
        } // If we initiated a file search.

        // 5th: If we found a source, determine how many image sources on the device.
        int soruceArrayLength = 0;
        if (bCheckForSourcesOnSelectedDevise)
        {
          if (fileCaptureDevice != null)
          {
            soruceArrayLength = fileCaptureDevice.NumberOfSources;
            if (0 < soruceArrayLength)
            {
              bFoundSources = true;
              bCheckForSourcesOnSelectedDevise = true;
              Log.LogDebug("ImageFileInput . GetImageSourcesFromDevice --> " +
                $"Found images on device {device.DeviceName} and type {fileCaptureDevice.GetMediaType()}.");
            }
            else
            {
              bFoundSources = false;
              bCheckForSourcesOnSelectedDevise = false;
            }
          }
          else
          {
            bCheckForSourcesOnSelectedDevise = false;
          }
        }

        // 6th: Request the sources from the capture device.
        ArrayList projectFileSources = new ArrayList();
        if (bCheckForSourcesOnSelectedDevise)
        {
          for (int s = 0; s < soruceArrayLength; s++)
          {
            ISource source = fileCaptureDevice.GetSource(s);
            if (source is IImageSource)
            {
              imageSources.Add(source);
            }

            if (bDigitalInputSource == false)
            {
              projectFileSources.Add(source);
            }
            else
            {
              if (ralteVan == null)
              {
                ralteVan = new RalteVan();
                if (!ralteVan.Init())
                {
                  ralteVan = null;
                }
              }

              if (ralteVan != null)
              {
                DateTime fileCreationTime = new DateTime(0);
                // Get the creation date. If it fails to read the file, don't have a project file
                try
                {
                  FileInfo fileInfo = new FileInfo(source.OriginalFileName);
                  fileCreationTime = fileInfo.CreationTime;
                }
                catch (Exception ex)
                {
                  Log.LogErr("Exception while trying to access the file {0}. {1}",
                              source.OriginalFileName, ex.ToString());
                  continue;
                }

                ProjectFile projectFile = null;
                long sts = ralteVan.OpenZaldanoFile(source.OriginalFileName);
                ProjectFile.ProjectErrors error = ProjectFile.ProjectErrors.None;
                if (sts == 0)
                {
                  if (ralteVan.ProductID == null ||
                      ralteVan.ProductID.Length == 0)
                  {
                    error = ProjectFile.ProjectErrors.ProductUnknown;
                  }
                  else if (ralteVan.Destination == null ||
                           ralteVan.Destination.Length == 0)
                  {
                    error = ProjectFile.ProjectErrors.CantProduceProduct;
                  }

                  projectFile = new ProjectFile(
                    source.OriginalFileName,
                    ralteVan.GetThumbnailPath,
                    ralteVan.ProductID,
                    fileCreationTime, error);
                }
                else
                {
                  if (-4997L == sts)
                  {
                    error = ProjectFile.ProjectErrors.MissingKey;
                  }
                  else
                  {
                    error = ProjectFile.ProjectErrors.CantOpenFile;
                  }

                  projectFile = new ProjectFile(
                    source.OriginalFileName,
                    "", "", fileCreationTime, error);
                }

                projectFileSources.Add(projectFile);
              }
            }
          }
        }

        if (!_state.Contains("Thisisthecapturedevicethatwasused"))
        {
          _state.Add("Thisisthecapturedevicethatwasused", fileCaptureDevice);
        }
        else
        {
          _state["Thisisthecapturedevicethatwasused"] = fileCaptureDevice;
        }

        string listOfSources = "ArrayListOfAllSourcesForArchiveCD";
        if (bDigitalInputSource)
        {
          listOfSources = "ArrayListOfProjectFileSources";
        }

        if (!_state.Contains(listOfSources))
        {
          _state.Add(listOfSources, projectFileSources);
        }
        else
        {
          _state[listOfSources] = projectFileSources;
        }

        if (bCheckForSourcesOnSelectedDevise == false)
        {
          imageSources = null;
        }
      }
      catch (Exception ex)
      {
        Log.LogErr("Exception while getting image sources from a device. {0}", ex.ToString());
        imageSources = null;
        bFoundSources = false;
      }

      return bFoundSources;
    }

    /// <summary>
    /// This method will loop over the ImageProcessing enum values and convert
    /// each value into the onramp enhance mode string we need to send to the PV32 image capture.
    /// </summary>
    /// <returns>True if able to convert all the image processing values.</returns>
    bool SetupImageProcessingToOnRampEditNameMap()
    {
      const string _configKey = _CFG_IMAGE_PROCESSING_TO_ONRAMP_EDIT_MAP_PATH;
      bool bReturnVal = false;
      try
      {
        _imageProcessingToOnRampEditMap = new Dictionary<ImageProcessing, string>();

        if (!Cfg.KeyExists(_configKey))
        {
          Log.LogErr("SetupImageProcessingToOnRampEditNameMap - The XML config key '{0}' doesn't exist.", _configKey);
          return false;
        }

        string[] keyNames = Cfg.GetSubKeyNames(_configKey);
        foreach (string key in keyNames)
        {
          try
          {
            ImageProcessing kptVal = (ImageProcessing)(Enum.Parse(typeof(ImageProcessing), key));
            string subKey = _configKey + @"\" + key;
            string onRampEditName = Cfg.GetString(subKey, _CFG_ON_RAMP_EDIT_NAME_VALUE_NAME);

            _imageProcessingToOnRampEditMap.Add(kptVal, onRampEditName);
          }
          catch (Exception ex2)
          {
            Log.LogErr("SetupImageProcessingToOnRampEditNameMap - exception when converting {0}" +
                        " image processing enum value to an on-ramp edit name:\n{1}",
                        key, ex2);
            // Skip this one and try the next one.
          }
        }
        bReturnVal = true;
      }
      catch (Exception ex)
      {
        Log.LogErr("SetupImageProcessingToOnRampEditNameMap - Failed to load config data.\n{0}", ex);
        bReturnVal = false;
      }

      return bReturnVal;
    }

    /// <summary>
    /// This method will get the cart out of state and use it to retieve the correct value
    /// for the onramp enhance setting to use.
    /// </summary>
    /// <param name="onRampEnahceMode">An string that can be used to send the modes to PV32.</param>
    /// <returns>True if able to get the setting successfully.</returns>
    bool GetOnRampEnhanceMode(out string mode)
    {
      bool bReturnVal = false;
      mode = null;

      if (_onRampEnhanceMode != null)
      {
        mode = _onRampEnhanceMode;
        return true;
      }

      IShoppingCart cart = null;
      try
      {
        string cartStateName = "scOrderEntryShoppingCart_" + _orderId.ToString();
        object objectCart = null;
        if (!GetObjectFromState(cartStateName, out objectCart))
        {
          Log.LogErr("ImageFileInput . GetOnRampEnhanceMode --> " +
            $"Failed getting shopping cart from State for order {_orderId}.");
          return false;
        }

        cart = (IShoppingCart)objectCart;
      }
      catch (Exception ex)
      {
        Log.LogWarn("ImageFileInput . GetOnRampEnhanceMode --> " +
          $"Caught an exception getting the shopping cart from state.\nMessage: {ex.Message}\n");
      }

      int kptValue = -1;
      try
      {
        kptValue = (int)cart.GetAttribute(_CART_ATTRIB_IMAGE_PROCESSING);
      }
      catch (Exception ex)
      {
        Log.LogWarn("ImageFileInput . GetOnRampEnhanceMode --> " +
          $"Caught an exception getting attribute '{_CART_ATTRIB_IMAGE_PROCESSING}'" +
          $" from the cart.\nMessage: {ex.Message}\n");
      }

      ImageProcessing imageProcessing = (ImageProcessing)kptValue;
      if (_imageProcessingToOnRampEditMap.ContainsKey(imageProcessing))
      {
        _onRampEnhanceMode = _imageProcessingToOnRampEditMap[imageProcessing];
        bReturnVal = true;
      }
      else
      {
        Log.LogWarn("GetOnRampEnhanceMode - key = " + imageProcessing.ToString() + " not found in the image processing to on-ramp edit name map");
        bReturnVal = false;
      }

      mode = _onRampEnhanceMode;
      return bReturnVal;
    }
    #endregion
  }

  /// <summary>
  /// Delegate declaration for ThumbNailReadyHandlerDelegate.
  /// </summary>
  /// <param name="thumbnail">Image object.</param>
  /// <param name="index">Index in image source collection.</param>
  /// <param name="pageindex">Page of thumbnail when being displayed.</param>
  /// <param name="indexonpage">Index of thumbnail on page.</param>
  public delegate void ThumbNailReadyHandler(Image thumbnail, int index, int pageindex, int indexonpage);

  /// <summary>
  /// Delegate declaration for image received by main form.
  /// </summary>
  /// <param name="index">Image index, base 0.</param>
  /// <param name="source">Image received.</param>
  public delegate void image_ReceivedHandler(int index, ImageEdits source);

  /// <summary>
  /// Enumeration for the style of thumbnail display;
  /// </summary>
  public enum ThumbnailMode
  {
    /// <summary>
    /// No thumbnail will be supplied
    /// </summary>
    NoThumbnail,

    /// <summary>
    /// Return large thumbnails 
    /// </summary>
    LargeThumbnail,

    /// <summary>
    /// Return small thumbnails which will display multiple pages, each
    /// with thumbnails for the images, 8, 12, 20, are the current values.
    /// </summary>
    SmallThumbnails
  }
}
