using System;

namespace MhuLib
{
    /// <summary>
    /// Event arguments used by the overall Upgrade UI. This particular class
    /// is used by the manager to provide information to the UI. 
    /// </summary>
    public class MHUUpgradeUIEventArgs : EventArgs
    {
        /// <summary>
        /// This property allows the manager to pass a text string from the manager to the UI.
        /// </summary>
        public string getTextStringForManager
        {
            get;
            set;
        }

        /// <summary>
        /// This property allows the manager to pass the name of a control to be made visible to the UI
        /// </summary>
        public string uiComponentToMakeVisible
        {
            get;
            set;
        }

        /// <summary>
        /// This property allows the manager to pass an exit code to the UI.
        /// </summary>
        public int exitCode
        {
            get;
            set;
        }

        /// <summary>
        /// This property tells the UI whether or not to enable a particular component.
        /// </summary>
        public bool makeUIComponentVisible
        {
            get;
            set;
        }

        /// <summary>
        /// This property allows the manager to transfer table data to the UI
        /// </summary>
        public string[] dataForTable
        {
            get;
            set;
        }

        /// <summary>
        /// This property allow the manager to cause a text label in the UI to become visible
        /// </summary>
        public string[] textLabelToUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// This property allows the manager to provide the text to be associated with the text label.
        /// </summary>
        public string[] updateText
        {
            get;
            set;
        }

        /// <summary>
        /// This property indicates if this is the first time the manager is generating a table summary
        /// event. 
        /// </summary>
        public bool firstSystemSummaryTableEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MHUUpgradeUIEventArgs() { firstSystemSummaryTableEvent = true; }
    }
}
