/*
 * Extends the common image selection controller so that confirming a selection publishes the
 * chosen sources. HandleAction ensures State holds the id of a set the MIKE business object still
 * has, copies that set's sources into a list under a State key and records their count before the
 * base action runs.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.PM.AppObjects;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class FormKaasCommonImageSelectionXLController : FormCommonImageSelectionController
    {
        MIKE _mike;        

        public FormKaasCommonImageSelectionXLController(Navigator navigator) : base(navigator)
        { 
            ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            // The as cast leaves _mike null when the object stored under "mike" is not a MIKE.
            _mike = taskSession.GetBusinessObject("mike") as MIKE;
        }        

        public override void EnteringForm()
        {
            base.EnteringForm();

            // Only in web-app mode, and only when State holds the select-previous flag, does
            // entering the form immediately navigate back.
            if (StateContains("WebApp.Application") || StateContains("IsWebApp"))
            {
                if (StateContains("is-input-select-previous"))
                {
                    HandlePrevious();
                }
            }
        }

        public override void HandlePrevious()
        {            
            base.HandlePrevious();
        }

        public override void HandleAction()
        {            
            // An empty selection skips all bookkeeping, but the base action still runs.
            if (SelectedSet.Count > 0)
            {
                Hashtable session = (Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state");
                // Drops any remembered capture device from the shared session-state table.
                if (session.Contains("current-capture-device"))
                {
                    session.Remove("current-capture-device");
                }

                SelectedSetIdentifier id = null;
                if (State.Contains("SelectedImageSetID"))
                {
                    id = (SelectedSetIdentifier)State["SelectedImageSetID"];
                    // A stored id is reused only while the MIKE still has that set; an id whose
                    // set is gone is replaced by a newly created one, written back to State.
                    if (_mike.GetSelectedSet(id) == null)
                    {
                        id = _mike.CreateSelectedSet();
                        State["SelectedImageSetID"] = id;
                    }
                }
                else
                {
                    id = _mike.CreateSelectedSet();
                    State["SelectedImageSetID"] = id;
                }
                _selectedSet = _mike.GetSelectedSet(id);

                List<ISource> List = new List<ISource>();

                // With three input sources the list gets their three sources in enumeration order
                // and SelectedSetCount becomes 3; an empty set yields an empty list and 0.
                if (_selectedSet.NumberOfInputSourcesInSet > 0)
                {
                    foreach (IInputSource inputSource in _selectedSet.InputSourcesInSet)
                    {
                        string collectionName = inputSource.CollectionName;
                        List.Add(inputSource.Source);
                    }
                    SelectedSetCount = _selectedSet.NumberOfInputSourcesInSet;
                }
                else
                {
                    SelectedSetCount = 0;
                }

                State["StateKey_FormSelectFilesController_SelectedFiles"] = List;
            }
            base.HandleAction();
        }
    }
}
