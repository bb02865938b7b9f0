using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RPMonitorWorker;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.DPS.EnterOrder
{
    //---------------------------------------------
    class FormZaldanoEnterOrderController: FormDPSBaseController,
        Velneto.DPS.EnterOrder.FormZaldanoEnterOrder.IController, CoWorkerQueueHelper.ICoWorker
    {
        #region Properties
        private LoggingHelper _log = new LoggingHelper("FormZaldanoEnterOrder");
        private Dictionary<int, ProjectFile> _dicProjectFiles = null;
        private CoWorkerQueueHelper _msgQHelper = null;
        private string _strOrderID = "";            // Retail order reference number
        private int _nBOOrderID = -1;               // BOFactory order id
        #endregion

        #region Creation and disposition
        //-----------------------------------------
        public FormZaldanoEnterOrderController(Navigator navigator)
            : base(navigator)
        {
            _msgQHelper = new CoWorkerQueueHelper(this);
            _msgQHelper.Log = _log;                         // Allow the msg queue helper to log as well

            _msgQHelper.ConnectToWorkerQueues();                // Connect to the messaging queues (see, NewMessage callback to receive messages)
        }
        #endregion

        #region IController Members
        //-----------------------------------------
        /// <summary>
        /// Any initialization that needs to be done before entering the form. The
        /// project files found are stored by index, and files without a product
        /// are marked with an unknown product.
        /// </summary>
        public virtual void EnteringForm()
        {
            try
            {
                ArrayList arylstProjectFileSources = null;
                if(State.Contains("ArrayListOfProjectFileSources"))
                {
                    arylstProjectFileSources = State["ArrayListOfProjectFileSources"] as ArrayList;
                }

                if(null == arylstProjectFileSources)
                {
                    arylstProjectFileSources = new ArrayList();
                }

                int nCount = 0;
                _dicProjectFiles = new Dictionary<int, ProjectFile>(arylstProjectFileSources.Count);
                foreach(ProjectFile projFile in arylstProjectFileSources)
                {
                    if((null == projFile.ProductID) || (0 == projFile.ProductID.Length))
                    {
                        projFile.ProductID = "FormZaldanoEnterOrder.UnknownProduct";
                    }
                    _dicProjectFiles.Add(nCount++, projFile);
                }
                try
                {
                    // At this point, the function is called after the processing of the files
                    // to be added to the shopping cart is done... so, we can assume the shopping cart
                    // exists.
                    // Get the BOFactory order from State
                    IBusinessObj boOrder = State["objBoOrder"] as IBusinessObj;
                    string strOrderCartKey = "scOrderEntryShoppingCart_" + ((int)boOrder.Id).ToString();

                    // Not really sure this is the best place to get the shopping cart order number,
                    // but the 'real' order number is only issued after at least one image is
                    // successfully printed....
                    IShoppingCart cartShoppingCart = State[strOrderCartKey] as IShoppingCart;
                    _strOrderID = cartShoppingCart.GetAttribute("ordernumber").ToString();
                    _nBOOrderID = (int)boOrder.Id;
                }
                catch(Exception e)
                {
                    _log.LogErr("Exception occurred while getting the order id from the shopping cart. {0}", e.ToString());
                }
            }
            catch(Exception e)
            {
                _log.LogErr("Exception occurred while entering the form. {0}", e.ToString());
            }
        }
        //-----------------------------------------
        public void DoneButtonClicked()
        {
            try
            {
                ArrayList arylstProjectFilePaths = new ArrayList();

                // For every selected project file, add it to the list of selected project file paths
                foreach(KeyValuePair<int, ProjectFile> kvp in _dicProjectFiles)
                {
                    if(kvp.Value.Selected)
                    {
                        arylstProjectFilePaths.Add(kvp.Value.Filepath);
                    }
                }

                // Save the ArrayList of project file paths
                if(State.Contains("ArrayListOfProjectFileSources"))
                {
                    State["ArrayListOfProjectFileSources"] = arylstProjectFilePaths;
                }
                else
                {
                    State.Add("ArrayListOfProjectFileSources", arylstProjectFilePaths);
                }
            }
            catch(Exception e)
            {
                _log.LogErr("Exception while processing the Done button click. {0}", e.ToString());
            }

            CleanupForm();
            Navigate("continue");
        }
        //-----------------------------------------
        public void CancelButtonClicked()
        {
            try
            {
                // Tell the worker queues to cancel the order
                _msgQHelper.CancelOrderOnFlow(_nBOOrderID);
            }
            catch(Exception e)
            {
                _log.LogErr("Exception while processing the Cancel button click. {0}", e.ToString());
            }

            CleanupForm();
            Navigate("cancel");
        }
        //-----------------------------------------
        private void CleanupForm()
        {
            try
            {
                if(State.Contains("arylstImageSources"))
                {
                    State.Remove("arylstImageSources");
                }
                _nBOOrderID = -1;
            }
            catch(Exception e)
            {
                _log.LogErr("Exception while cleaning up the form. {0}", e.ToString());
            }
        }
        //-----------------------------------------
        /// <summary>
        /// Gets whether the given file in the list to be processed into the
        /// queue is selected and should be processed or not.
        /// </summary>
        /// <param name="nIndex">The index of the file to be checked</param>
        /// <returns>Whether the file is selected</returns>
        public bool GetFileSelected(int nIndex)
        {
            try
            {
                if(_dicProjectFiles.ContainsKey(nIndex))
                {
                    return _dicProjectFiles[nIndex].Selected;
                }
            }
            catch(Exception e)
            {
                _log.LogErr("Exception while getting the selection setting for the file \"{0}\". {1}", _dicProjectFiles[nIndex].Filepath, e.ToString());
            }
            return false;
        }
        //-----------------------------------------
        /// <summary>
        /// Sets whether the given file in the list to be processed into the
        /// queue is selected and should be processed or not.
        /// </summary>
        /// <param name="nIndex">The index of the file</param>
        /// <param name="bSelected">Whether the file should be processed (true)
        /// or not (false)</param>
        public void SetFileSelected(int nIndex, bool bSelected)
        {
            try
            {
                if(_dicProjectFiles.ContainsKey(nIndex))
                {
                    if(ProjectFile.ProjectErrors.None == _dicProjectFiles[nIndex].ProjectError)
                    {
                        _dicProjectFiles[nIndex].Selected = bSelected;
                    }
                }
            }
            catch(Exception e)
            {
                _log.LogErr("Exception while setting the selection setting for the file \"{0}\". {1}", _dicProjectFiles[nIndex].Filepath, e.ToString());
            }
        }
        //-----------------------------------------
        /// <summary>
        /// Gets the project file data associated with a given index.
        /// </summary>
        /// <param name="nIndex">The index of the project file data</param>
        /// <returns>The project file data associated with the given key, if
        /// possible</returns>
        public ProjectFile GetProjectFile(int nIndex)
        {
            if(_dicProjectFiles.ContainsKey(nIndex))
            {
                return _dicProjectFiles[nIndex];
            }
            return null;
        }
        //-----------------------------------------
        /// <summary>
        /// Gets the total number of files to be processed.
        /// </summary>
        public int TotalNumberOfFiles
        {
            get
            {
                return _dicProjectFiles.Count;
            }
        }
        //-----------------------------------------
        /// <summary>
        /// Gets the total number of files to be processed that are selected. If
        /// errors occur, a value of 0 is returned.
        /// </summary>
        public int NumberOfSelectedFiles
        {
            get
            {
                int nNumberOfSelectedFiles = 0;
                try
                {
                    foreach(KeyValuePair<int, ProjectFile> kvp in _dicProjectFiles)
                    {
                        if(kvp.Value.Selected)
                        {
                            nNumberOfSelectedFiles++;
                        }
                    }
                }
                catch(Exception e)
                {
                    _log.LogErr("Exception while getting the number of selected Zaldano order files. {0}", e.ToString());
                    nNumberOfSelectedFiles = 0; // If errors occur, return 0
                }

                return nNumberOfSelectedFiles;
            }
        }
        //-----------------------------------------
        /// <summary>
        /// Gets the order number of the order to which these files will be added.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return _strOrderID;
            }
        }
        #endregion

        #region CoWorkerQueueHelper.ICoWorker
        //-----------------------------------------
        /// <summary>
        /// Processes a received message from the message queue. Messages for other
        /// orders are ignored; a Cancel Order message for our order cancels the form.
        /// </summary>
        /// <param name="msgHelper">The messaging helper that received the message</param>
        /// <param name="args">The received message</param>
        public void NewMessage(MessagingHelper msgHelper, MessageReceivedEventArgs args)
        {
            try
            {
                QueueHelperMessage msg = (QueueHelperMessage)args._message; // Our version of the message
                string strMessageID = msg._msgId;   // The QueueHelperMessage message id
                // The message (text)
                EventForCoWorkers eMessage = (EventForCoWorkers)msg._msg;
                RPMonitorWorker.CoWorkerEvent eventMessage = eMessage.Event;
                int nOrderID = eMessage.OrderID;

                // If we have no order or the order id doesn't match our order id, skip/ignore this message
                if(-1 == _nBOOrderID || nOrderID != _nBOOrderID)
                {
                    Thread.Sleep(100);
                    return;
                }
    
                // First, remove the message from the queue...
                _msgQHelper.RemoveMessage(strMessageID);

                // Specific handling of certain messages
                switch(eventMessage)
                {
                    case RPMonitorWorker.CoWorkerEvent.ORDER_CANCELLED:
                        CancelButtonClicked();
                        break;
                }

            }
            catch(Exception e)
            {
                _log.LogErr("An error occurred while processing a new message. {0}", e.ToString());
            }
        }
        #endregion
    }
}
