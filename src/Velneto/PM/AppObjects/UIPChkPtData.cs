/*
 * Holds the view names, navigation graph name and a table of state captured at a crash checkpoint.
 * All are set once in the constructor and then only read through properties. The class is marked
 * serializable so the whole object can be persisted, which also requires every key and value in
 * the state table to be serializable.
 */
using System;
using System.Collections;

using System.Runtime.Serialization.Formatters.Binary;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;

using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This class defines data that is saved by UIPMgmt during crash checkpoints. 
    /// The definition is the same, even if the product is not using UIPMgmt, but a different infrastructure
    /// </summary>
    [Serializable]
    public class UIPChkPtData
    {
        #region class variables...

        private string _viewMgrViewName;
        private string _controllerViewName;
        private string _navGraphName;

        /// <summary>
        /// The table is stored as given, not copied, so later changes the caller makes to the same
        /// Hashtable show up in this checkpoint.
        /// </summary>
        private Hashtable _serializableStateData;
        #endregion

        #region class c'tor

        public UIPChkPtData(string viewMgrViewName, string controllerViewName, string navGraphName,
            Hashtable serializableStateData)
        {
            _viewMgrViewName = viewMgrViewName;
            _controllerViewName = controllerViewName;
            _navGraphName = navGraphName;
            _serializableStateData = serializableStateData;
        }

        #endregion

        #region public class properties and methods

            public string ViewMgrViewName
            {
                get { return _viewMgrViewName; }
            }
            public string ControllerViewName
            {
                get { return _controllerViewName; }
            }
            public string NavGraphName
            {
                get { return _navGraphName; }
            }
            /// <summary>
            /// Returns the same table passed to the constructor, or null if null was passed.
            /// </summary>
            public Hashtable SerializedStateData
            {
                get { return _serializableStateData; }
            }

            #endregion
        }
}
