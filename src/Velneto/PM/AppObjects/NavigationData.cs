using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This class defines a workflow and information needed to correctly navigate to the 
    /// appropriate next view during crash recovery.
    /// </summary>
    internal class NavigationData
    {
        private string _workflowName;
        private List<string> _viewNames;
        private string _navigationCmd;

        public NavigationData()
        { }

        public string WorkflowName
        {
            get { return _workflowName; }
            set { _workflowName = value; }
        }

        public List<string> ViewNames
        {
            get { return _viewNames; }
            set { _viewNames = value; }
        }

        public string NavigationCmd
        {
            get { return _navigationCmd; }
            set { _navigationCmd = value; }
        }
    }
}
