/*
 * Handles the step where the type of archive DVD is chosen, and fills the archive product when all
 * files are to be archived. EnteringForm reads the MIKE object, product names and application name
 * from State and the session. It then picks the input source collection: the archive collection if
 * the session-state map has one, otherwise the current one. ShouldShowForm skips the screen and
 * moves forward when MIKE lists more than one input source collection. ArchiveAllFiles makes sure
 * archive items exist, creating one for each source in the collection if none are found, and adds
 * them to the first DVD product until one is refused.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpMovieCreator;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.Views.Output {
    /// <summary>
    /// Summary description for FormMakeArchiveDVDTypeController.
    /// </summary>
    public class FormMakeArchiveDVDTypeController : KioskFormController, FormMakeArchiveDVDType.IController {

        #region instance variables

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private string _defaultProductID;
        private string _applicationName;
        private string _archiveDVDName;
        private string _inputSourceCollectionName;
        private MIKE _mike;

        #endregion

        #region construction/destruction

        public FormMakeArchiveDVDTypeController(Navigator navigator)
            :
            base(navigator) {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormMakeArchiveDVDTypeController");
        }

        #endregion

        #region implementation of IKioskFormController interface

        public virtual void EnteringForm() {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKE;
            _defaultProductID = State["default-product"].ToString();
            _applicationName = State["application-name"].ToString();
            _archiveDVDName = State["archive-dvd-product"].ToString();

            // Title screen set input source collection based on available collections.              
            Hashtable stateMap = session.GetBusinessObject("session-state") as Hashtable;
            if (stateMap.Contains("archive-input-source-collection")) {
                _inputSourceCollectionName = stateMap["archive-input-source-collection"].ToString();
            }
            else {
                _inputSourceCollectionName = stateMap["current-input-source-collection"].ToString();
            }
        }

        public virtual ViewChange ShouldShowForm()
        {
            ViewChange viewChange = ViewChange.Show;
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = session.GetBusinessObject("mike") as MIKE;
            //If more than one collection is available, skip this screen and archive the movie files. 
            string[] inputSourceCollectionNames = mike.EnumInputSourceCollections();
            // With two or more collections the form is not shown and the flow goes straight on
            // through ArchiveMovieFiles; with zero or one it is shown.
            if (inputSourceCollectionNames.Length > 1) {
                viewChange = ViewChange.NoShow;
                ArchiveMovieFiles();
            }

            return viewChange;
        }
        #endregion

        #region implementation of FormMakeArchiveDVDType.IController

        public virtual void ArchiveMovieFiles() {
            // Archiving only the movie files adds nothing here and simply moves to the next step.
            base.HandleAction();
        }

        public virtual void ArchiveAllFiles() {
            IProductInstance[] products = _mike.GetProducts(_defaultProductID, _applicationName);
            IProductItem[] items = _mike.GetItems(_inputSourceCollectionName, _archiveDVDName, _applicationName);
            // Items are created only when the archive product has none yet for this collection, so
            // existing items are reused as they are.
            if (items == null || items.Length == 0) {
                string destination = null;
                string[] destinations = null;
                string mediaType = State["media-type"].ToString();
                bool isBTCThermal = false;
                try {
                    string processDestination = (string)State["Destination"];
                    if (processDestination.Equals("BehindTheCounterThermal")) {
                        isBTCThermal = true;
                    }
                }
                catch {
                }
                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_archiveDVDName, mediaType, isBTCThermal, out destinations);
                if (destinations != null && destinations.Length > 0) {
                    // The first destination offered is used; with none offered, items are created
                    // with a null destination.
                    destination = destinations[0];
                }

                // The filter is set on the shared MIKE object before GetSources and stays set
                // afterwards; it combines image, video and audio collections.
                _mike.InputTypesFilter = (InputSourceFilter.ImageCollection | InputSourceFilter.VideoCollection |
                   InputSourceFilter.AudioCollection);
                IInputSource[] inputSources = _mike.GetSources(_inputSourceCollectionName);
                items = new IProductItem[inputSources.Length];
                for (int i = 0; i < inputSources.Length; ++i) {
                    IProductItem item = _mike.CreateItem((IProductItem)null, inputSources[i], _archiveDVDName, destination, _applicationName, null);
                    items[i] = item;
                }
            }
            var dvdProductInstance = products[0] as IDVDProductInstance;
            foreach (IProductItem item in items) {
                // Items are added in order until the first one the DVD refuses; that item and
                // every item after it are left out.
                if (dvdProductInstance.CanItemBeAdded(item) != CanItemBeAddedToDVDResult.True) {
                    break;
                }
                products[0].AddProductItem(item);
            }
            base.HandleAction();
        }

        #endregion

        #region IKioskFormController overrides

        public override void HandlePrevious() {
            base.HandlePrevious();
        }

        public override bool HandleStartOver() {
            return base.HandleStartOver();
        }

        public override void HandleTimeout() {
            base.HandleTimeout();
        }
        #endregion
    }
}
