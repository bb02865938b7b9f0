/*
 * Auto-property holder for the rules on deleting checkpoint data at navigation: the views that
 * trigger deletion, the workflows, the navigation commands, and whether to consult a deletion
 * decision helper. All the lists start null.
 */
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    internal class DeleteChkptDataOnNavigationData
    {
        public List<string> ViewNamesThatTriggerDataDeletion
        {
            get;
            set;
        }

        public List<string> DeleteDataInTheseWorkflows
        {
            get;
            set;
        }

        public List<string> DeleteDataForTheseNavigationCmds
        {
            get;
            set;
        }

        public bool UseDeletionDecisionHelper
        {
            get;
            set;
        }
    }
}
