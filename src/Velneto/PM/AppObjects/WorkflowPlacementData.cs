/*
 * Plain holder that pairs lists of workflow names and view names with a product edit task name.
 * Each property reads or writes its field directly, with no validation. The lists stay null until
 * a caller assigns them.
 */
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    internal class WorkflowPlacementData
    {
        private List<string> _workflowNames;
        private List<string> _viewNames;
        private string _productEditTask;

        public List<string> WorkflowNames
        {
            get
            {
                return this._workflowNames;
            }
            set
            {
                this._workflowNames = value;
            }
        }

        public List<string> ViewNames
        {
            get
            {
                return this._viewNames;
            }
            set
            {
                this._viewNames = value;
            }
        }

        public string ProductEditTask
        {
            get
            {
                return this._productEditTask;
            }
            set
            {
                this._productEditTask = value;
            }
        }
    }
}
