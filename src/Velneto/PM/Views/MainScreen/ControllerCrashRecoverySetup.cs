namespace Velneto.PM.Views.MainScreen
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.DeviceManager;
    using Velneto.RetailPlatform.Device;
    using Velneto.PM.CommonForms;
    using Velneto.PM.Common.Session;
    using Velneto.RetailPlatform.Logging;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.AppObjects;
    using Velneto.PM.MIKEObjects;

    class ControllerCrashRecoverySetup : FormPleaseWaitControllerBase
    {
        public ControllerCrashRecoverySetup(Navigator navigator)
            : base(navigator)
        {
        }        

        private const string RemovableMediaCmd = "verifyremovablemedia";
        private const string FixedMediaCmd = "verifyfixedmedia";
        private const string IPRMediaCmd = "verifyiprmedia";
        private const string MediaReadyCmd = "inputmediaready";
        private const string ProcessingErrorCmd = "inputmediaready";

        private string _actionNavigateValue;

        protected override string ActionNavigateValue
        {
            get { return _actionNavigateValue; }
        }

        protected override void DoTask(object sender, EventArgs args)
        {
            if (CrashCheckpointSupport.Instance.RestoreFromCrashCheckpoint())
            {
                _logger.LogWarn("Recovered from crash checkpoint data");
                UpdateStateObjects();
                _actionNavigateValue = GetNavigationCmd();
            }
            else
            {
                _logger.LogErr("Could not restore session from crash data");
                _actionNavigateValue = MediaReadyCmd;
            }
        }

        /// <summary>
        /// During the recovery from a crash of a PictureMe session, controllers will get the MIKEObjects from the
        /// MIKE session, so those references are not stored in the State collection.  Many controllers store 
        /// references to MIKEObjects in the State collection as part of their normal processing.  This method will
        /// update those State object references, when a session is being recovered from a crash dump, to the true
        /// MIKEObject references held by the active MIKE session.
        /// </summary>
        private void UpdateStateObjects()
        {
            try
            {
                IDictionaryEnumerator dictEnumerator = State.GetEnumerator();

                // Get the MIKE object 
                ISession miketaskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                MIKE currMIKE = (MIKE)miketaskSession.GetBusinessObject("mike");

                Dictionary<string, object> updatedObjects = new Dictionary<string, object>();

                // enumerate each value in the State collection, updating any MIKEObject references that are 
                // currently stored
                while (dictEnumerator.MoveNext())
                {
                    string keyvalue = dictEnumerator.Key as string;

                    if (!string.IsNullOrEmpty(keyvalue))
                    {
                        if (dictEnumerator.Value is IProductInstance)
                        {
                            // get the ID of the ProductInstance in the State collection
                            ProductInstanceIdentifier piID = ((IProductInstance)dictEnumerator.Value).Identifier;
                            // from that ID, get a reference to the ProductInstance in the active MIKE session
                            IProductInstance newPIRef = currMIKE.ConvertProductInstanceID(piID);
                            updatedObjects.Add(keyvalue, newPIRef);
                        }
                        else if (dictEnumerator.Value is IProductItem)
                        {
                            // get the ID of the ProductItem in the State collection
                            ProductItemIdentifier piID = ((IProductItem)dictEnumerator.Value).Identifier;
                            // from that ID, get a reference to the ProductItem in the active MIKE session
                            IProductItem newPIRef = currMIKE.ConvertProductItemID(piID);
                            updatedObjects.Add(keyvalue, newPIRef);
                        }
                        else if (dictEnumerator.Value is IInputSource)
                        {
                            // get the ID of the InputSource in the State collection
                            InputSourceIdentifier piID = ((IInputSource)dictEnumerator.Value).Identifier;
                            // from that ID, get a reference to the InputSource in the active MIKE session
                            IInputSource newPIRef = currMIKE.ConvertInputSourceID(piID);
                            updatedObjects.Add(keyvalue, newPIRef);
                        }
                    }
                    else
                    {
                        _logger.LogWarn("UpdateStateObjects: key to the State object is not a string");
                    }
                }

                foreach (KeyValuePair<string, object> keyValue in updatedObjects)
                {
                    State[keyValue.Key] = keyValue.Value;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("UpdateStateObjects: exception during processing: {0}", ex);
            }
        }

        /// <summary>
        /// This method will determine the correct command value to place in the State["cmd"] collection for
        /// use by the navigator.Navigate call to move to the correct controller.
        /// </summary>
        /// <returns>string type command value</returns>
        private string GetNavigationCmd()
        {
            string retCmd = string.Empty;

            try
            {
                retCmd = MediaReadyCmd;

                ISession miketaskSession = SessionManager.Instance.GetTaskSession(State.TaskId);

                Hashtable sessionData = (Hashtable)miketaskSession.GetBusinessObject("session-state");

                // get the name of the current capture device used in the recovered session
                string devName = null;
                if (sessionData.ContainsKey("current-capture-device"))
                {
                    devName = (string)sessionData["current-capture-device"];
                }
                if (string.IsNullOrEmpty(devName) && sessionData.ContainsKey("last-selected-capture-device"))
                {
                    devName = (string)sessionData["last-selected-capture-device"];
                    sessionData["current-capture-device"] = devName;
                }

                // if a valid name was found (should be), interrogate the object type of the 
                //   device object owned by the DeviceMgr
                if (!string.IsNullOrEmpty(devName))
                {
                    object dev = DeviceManager.Instance.GetDevice(devName);
                    if (dev != null)
                    {
                        if (dev is IRemovableMedia)
                        {
                            retCmd = RemovableMediaCmd;
                        }
                        else if (dev is Velneto.RetailPlatform.Device.IPR.IIPRCaptureDevice)
                        {
                            retCmd = IPRMediaCmd;
                        }
                        else if (dev is IFileCaptureDevice)
                        {
                            retCmd = FixedMediaCmd;
                        }
                    }
                }
                else
                {
                    retCmd = MediaReadyCmd;
                    _logger.LogWarn("GetNavigationCmd: no data to access a current capture device, execute command = {0}", retCmd);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("GetNavigationCmd: exception during processing: {0}", ex);
                retCmd = MediaReadyCmd;
            }

            return retCmd;
        }
    }
}
