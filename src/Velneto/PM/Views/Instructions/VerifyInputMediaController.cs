/*
 * Picks the next navigation step by checking whether the original files behind the task's current
 * input source collection are all present on the current capture device. ThinkAndNavigate first
 * collects the distinct file names through the input source manager, then matches them against the
 * file list reported by the capture device. Both helpers read the same task session's
 * "session-state" Hashtable. An exception inside either helper ends as an empty name list or a
 * false answer and is not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;

namespace Velneto.PM.Views.Instructions
{
    class VerifyInputMediaController : KioskFormController, IDummyController
    {
        LoggingHelper _logger;

        public VerifyInputMediaController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("VerifyInputMediaController");
        }

        #region IDummyController Members

        /// <summary>
        /// If no file names are found but the device does report a file list, the check passes and
        /// navigation goes to "ImagesFound". If no device file list can be obtained, navigation
        /// goes to "noImagesFound".
        /// </summary>
        public void ThinkAndNavigate(ViewSettings viewSettings)
        {
            List<string> inputFilesToVerify = InputFilesInCurrentInputSourceCollection();
            _logger.LogWarn("ThinkAndNavigate - number of input files to verify = {0}", inputFilesToVerify.Count);

            // return true if all the files in the current input source collection exist
            // in the current capture device's file system
            bool inputFilesArePresent = AllInputFilesExist(inputFilesToVerify);
            if (inputFilesArePresent)
            {
                Navigate("ImagesFound");
            }
            else
            {
                Navigate("noImagesFound");
            }
        }

        #endregion

        /// <summary>
        /// Returns each OriginalFileName once, in order of first appearance. For example, sources
        /// named a.jpg, b.jpg and a.jpg give [a.jpg, b.jpg]. The list is empty when session state
        /// has no current collection key or the key is empty.
        /// </summary>
        private List<string> InputFilesInCurrentInputSourceCollection()
        {
            List<string> test = new List<string>();

            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

                string currentInputSourceCollectionKey = null;
                if (sessionState.ContainsKey("current-input-source-collection"))
                {
                    currentInputSourceCollectionKey = (string)sessionState["current-input-source-collection"];
                }
                // A missing key and an empty key are treated the same way: no input sources are
                // read and the list stays empty.
                if (!String.IsNullOrEmpty(currentInputSourceCollectionKey))       // sanity check
                {
                    IInputSourceMgmt inputSourceMgr = (IInputSourceMgmt)session.GetBusinessObject("mike");
                    IInputSourceCollection currentInputSourceCollection = inputSourceMgr.GetInputSourceCollection(currentInputSourceCollectionKey);
                    IInputSource[] currentInputSources = currentInputSourceCollection.GetInputSources();
                    foreach (IInputSource inputSource in currentInputSources)
                    {
                        // List.Contains scans the whole list on every call, so removing duplicates
                        // costs time proportional to the square of the source count.
                        if (!test.Contains(inputSource.Source.OriginalFileName))
                        {
                            test.Add(inputSource.Source.OriginalFileName);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.LogErr("InputFilesInCurrentInputSourceCollection: Exception computing the number of uncopied inputs, ex = {0}", exc);
                // Clearing drops any names collected before the failure, so the caller never works
                // from a partial list.
                test.Clear(); // give up if we get an exception
            }

            return test;
        }

        /// <summary>
        /// Returns true only when four things hold: a device id resolves, the device implements
        /// IFileCaptureDevice, its FileList is non-null, and that list holds every requested name.
        /// An empty request list with an available FileList returns true.
        /// </summary>
        private bool AllInputFilesExist(List<string> inputFilesToLookFor)
        {
            bool result = false;

            try
            {
                ISession docEditTaskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                // Get the session-state business object
                Hashtable sessionState = (Hashtable)docEditTaskSession.GetBusinessObject("session-state");

                string currentCaptureDeviceId = null;

                // first see if the "current-capture-device" is set
                if (sessionState.ContainsKey("current-capture-device"))
                {
                    currentCaptureDeviceId = (string)sessionState["current-capture-device"];
                }

                // if not, then set the "current-capture-device" to "lastSelectedCaptureDevice"
                if (String.IsNullOrEmpty(currentCaptureDeviceId) && sessionState.ContainsKey("last-selected-capture-device"))
                {
                    currentCaptureDeviceId = (string)sessionState["last-selected-capture-device"];
                    // Writing the fallback back into the shared Hashtable changes session state,
                    // so later readers of "current-capture-device" see the last selected device.
                    sessionState["current-capture-device"] = currentCaptureDeviceId;
                }

                ArrayList existingFilesInDeviceFilesystem = null;

                if (!String.IsNullOrEmpty(currentCaptureDeviceId)) // verify we got it from above!
                {
                    // now see if the current capture device is a FileCaptureDevice and get its list of available files if it is
                    object captureDevice = DeviceManager.Instance.GetDevice(currentCaptureDeviceId);
                    // A device that does not implement IFileCaptureDevice leaves the list null,
                    // and the method returns false.
                    if (captureDevice != null && captureDevice is IFileCaptureDevice)
                    {
                        IFileCaptureDevice fileCaptureDevice = captureDevice as IFileCaptureDevice;
                        existingFilesInDeviceFilesystem = fileCaptureDevice.FileList;

                    }
                }

                if (existingFilesInDeviceFilesystem != null)
                {
                    // super conservative boolean; must have all inputFilesToLookFor
                    bool result1 = true;

                    foreach (string fileToLookFor in inputFilesToLookFor)
                    {
                        // ArrayList.Contains compares with Equals, so names must match exactly and
                        // case-sensitively. For example, "A.JPG" does not match "a.jpg".
                        if (!existingFilesInDeviceFilesystem.Contains(fileToLookFor))
                        {
                            // since it doesn't exist in the filesystem, we can be done
                            result1 = false;
                            break;
                        }
                    }
                    result = result1;
                }
                
            }
            catch (Exception exc)
            {
                _logger.LogErr("InputFilesExist: Exception during processing, ex = {0}", exc);
                result = false; // if we can't figure out the answer, the answer is no!
            }

            return result;
        }       

    }
}
