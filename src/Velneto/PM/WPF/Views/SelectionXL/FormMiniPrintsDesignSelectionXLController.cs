/*
 * Runs the mini prints design selection step. The form shows only when session state holds a mini
 * prints design filter. That filter and an optional orientation narrow the design search. A chosen
 * design's content info and id go into state before moving on. Going back clears those entries,
 * the loaded designs and groups, and the filter itself, and a ChangeDesign state entry sends
 * either direction to its own navigation target.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using System;

namespace Velneto.PM.WPF.Views.SelectionXL
{
     public class FormMiniPrintsDesignSelectionXLController : FormDesignSelectionXLController
    {
       /// <summary>
       /// Flips on each hidden visit so ShouldShowForm alternates between going forward and going
       /// back; it is kept for the controller's lifetime and is not reset when the form is shown.
       /// </summary>
       private bool _navigatedContinue = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator">Menu navigator, instantiated by AISI framework</param>
        public FormMiniPrintsDesignSelectionXLController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormMiniPrintsDesignSelectionXLController");

            BusyMessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
        }

        public override ViewChange ShouldShowForm()
        {
            ViewChange viewChange = ViewChange.Hide;

            if (State.Contains("mini-prints-design-filter"))
                viewChange = ViewChange.Show;

            // Without the filter the form skips itself: the first hidden visit sets the flag and
            // navigates continue, so the next hidden visit (for example arriving back from the
            // following step) navigates previous and clears the flag instead of pushing forward
            // again.
            if (viewChange == ViewChange.Hide)
            {
                if (_navigatedContinue == false)
                {
                    _navigatedContinue = true;
                    this.Navigate("continue");
                }
                else
                {
                    _navigatedContinue = false;
                    this.Navigate("previous");
                }
            }

            return viewChange;
        }

       

        public override void HandlePrevious()
        {
            // When changing a design, back uses its own target and leaves the loaded designs and
            // state as they are.
            if (this.State.Contains("ChangeDesign"))
            {
                Navigate("previousChangeDesign");
            }
            else
            {
                // Clearing these collections and the keys written by
                // BorderBackgroundHelper_CreativeDesignSelected leaves no stale selection, and
                // removing the filter makes ShouldShowForm hide the form until the filter is set
                // again.
                this.BorderBackgroundHelper.DesignCollection.Clear();
                this.BorderBackgroundHelper.GroupCollection.Clear();

                if (this.State.Contains("CreativeGreetingsProductContentInfo"))
                    this.State.Remove("CreativeGreetingsProductContentInfo");

                if (this.State.Contains("CARD-LOCALIZED_NAME"))
                    this.State.Remove("CARD-LOCALIZED_NAME");

                // remove the state variable that caused us to go to this form

                this.State.Remove("mini-prints-design-filter");

                base.HandlePrevious();
            }
        }

        protected override void SetupSearchFilters()
        {
            // Base setup runs first, so the assignment below replaces whatever DesignFilters holds
            // at that point.
            base.SetupSearchFilters();

            string designFilter = string.Empty;
            // The stored value is cast to string, so a non-string value here throws, while a
            // stored null is caught by the check below.
            if (State.Contains("mini-prints-design-filter"))
                designFilter = (string)State["mini-prints-design-filter"];

            if (designFilter != null && designFilter.Length > 0)
            {
                // All four filters apply together: product Miniprints, card format FlatCard, the
                // design group given by ProductId, and the effect type taken from the state
                // filter.
                this.BorderBackgroundHelper.DesignFilters = new Velneto.RetailPlatform.ContentService.ServiceRef.Filter[]
                                                                { new Velneto.RetailPlatform.ContentService.ServiceRef.Filter() { Grouping = Velneto.RetailPlatform.ContentService.ServiceRef.GroupingType.ProductId, Id = "Miniprints" },
																  new Velneto.RetailPlatform.ContentService.ServiceRef.Filter() { Grouping = Velneto.RetailPlatform.ContentService.ServiceRef.GroupingType.CardFormat, Id = "FlatCard" },
																  new Velneto.RetailPlatform.ContentService.ServiceRef.Filter() { Grouping = Velneto.RetailPlatform.ContentService.ServiceRef.GroupingType.DesignGroup, Id = ProductId},
                                                                  new Velneto.RetailPlatform.ContentService.ServiceRef.Filter() { Grouping = Velneto.RetailPlatform.ContentService.ServiceRef.GroupingType.EffectType, Id = designFilter } };
                                                                                                                             
            }

            // get the orientation to display.
            string orientation = "";
            if (this.State.Contains("mini-prints-orientation"))
                orientation = State["mini-prints-orientation"].ToString();

            // A missing or empty orientation leaves OrientationFilter at its current value rather
            // than clearing it.
            if (!String.IsNullOrEmpty(orientation))
            {
                BorderBackgroundHelper.OrientationFilter = orientation;
            }
        }

        /// <summary>
        /// A creative greetings design has been selected or the use has pressed next without selecting a design.
        /// </summary>
        /// <param name="model">The design selection view model of the selected design or null if no design is selected.</param>
        /// <param name="contentInfo">The content info for the design to be selected or null if no design is to be selected.</param>
        protected override void BorderBackgroundHelper_CreativeDesignSelected(DesignSelectionViewModel model, Velneto.RetailPlatform.ContentServiceClient.ContentInfo contentInfo)
        {
            // A null model means no design was chosen, so nothing is stored and no navigation
            // happens.
            if (model != null)
            {
                int holeCount = model.ImageHoleCount;

                this.State["CreativeGreetingsProductContentInfo"] = contentInfo;
                this.State["CARD-LOCALIZED_NAME"] = model.DesignId;
                this.ViewBusy = false;
                if (this.State.Contains("ChangeDesign"))
                {
                    this.Navigate("continueChangeDesign");
                }
                else
                {
                    this.Navigate("continue");
                }
            }
        }
    }
}
