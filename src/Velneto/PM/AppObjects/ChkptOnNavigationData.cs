/*
 * Holds the settings that decide when a checkpoint applies on navigation: view names, a flag for
 * the current view, source views to exclude, workflows and navigation commands. Each property only
 * reads or writes its backing field, with no checks. None of the lists is created here, so each
 * stays null until a caller assigns one.
 */
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    internal class ChkptOnNavigationData
    {
        private List<string> _viewNames;
        /// <summary>
        /// Starts as true, unlike the other fields. A new instance therefore applies to the current
        /// view unless a caller sets this flag to false.
        /// </summary>
        private bool _appliedWhenCurrentView = true;
        private List<string> _butNotIfFromTheseViews;
        private List<string> _appliedWhenInTheseWorkflows;
        private List<string> _appliedForNavigationCmds;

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

        public bool AppliedWhenCurrentView
        {
            get
            {
                return this._appliedWhenCurrentView;
            }
            set
            {
                this._appliedWhenCurrentView = value;
            }
        }

        public List<string> ButNotIfFromTheseViews
        {
            get
            {
                return this._butNotIfFromTheseViews;
            }
            set
            {
                this._butNotIfFromTheseViews = value;
            }
        }

        public List<string> AppliedWhenInTheseWorkflows
        {
            get
            {
                return this._appliedWhenInTheseWorkflows;
            }
            set
            {
                this._appliedWhenInTheseWorkflows = value;
            }
        }

        public List<string> AppliedForNavigationCmds
        {
            get
            {
                return this._appliedForNavigationCmds;
            }
            set
            {
                this._appliedForNavigationCmds = value;
            }
        }
    }
}
