#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Velneto.PM.Common.Session;
using Velneto.PM.Views.MainScreen;
using Microsoft.ApplicationBlocks.UIProcess;

#endregion Usings

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// State preparer for PanelPaperSelectionXLView.xaml
    /// </summary>
    public class PanelPaperSelectionController : FormPaperSelectionXLController
    {
        /// <summary>
        /// indicate whether to skip enter ProductXLSelection page or not.
        /// For the customized panels, most of situation we don't need to show this page.
        /// </summary>
        protected bool _skipEnteringForm = false;

        /// <summary>
        /// Indicate whether to navigate the "continue" action
        /// </summary>
        protected bool _navigatedContinue;
        
        /// <summary>
        /// The available product list.
        /// </summary>
        protected List<string> _availableProductIDs;

        /// <summary>
        /// Initializes a new instance of the PanelPaperSelectionController class.
        /// </summary>
        /// <param name="navigator">The Navigator</param>
        public PanelPaperSelectionController(Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Should the Exiting event continue as normal(TAKE) or should the event be ignored(SKIP)
        /// </summary>
        /// <returns>The view change to apply.</returns>
        public override ViewChange ShouldShowForm()
        {
            ViewChange change = ViewChange.Take;
            _skipEnteringForm = false;

            if (this.State.Contains("CategoryProductMap"))
            {
                _categoryProductMap = this.State["CategoryProductMap"] as Dictionary<string, ProductAttributes>;
            }

            if (State.Contains("available-product-ids") && State["available-product-ids"] != null)
            {
                _availableProductIDs = (List<string>)State["available-product-ids"];
            }

            if (_availableProductIDs == null)
            {
                Hashtable sessionState = (Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state");
                if (sessionState.Contains("available-product-ids") && sessionState["available-product-ids"] != null)
                {
                    _availableProductIDs = (List<string>)sessionState["available-product-ids"];
                }
                if (sessionState.Contains("UpsellPreselectedProduct"))
                {
                    State["PreselectedProduct"] = sessionState["UpsellPreselectedProduct"];
                }
            }

            if (_availableProductIDs != null)
            {
                if (_navigatedContinue)
                {
                    _navigatedContinue = false;

                    _skipEnteringForm = true;

                    if (_availableProductIDs.Count <= 1)
                    {
                        Navigate("previous");
                    }
                    else
                    {
                        change = ViewChange.Skip;
                    }
                }
                else if (_availableProductIDs.Count == 1)
                {
                    _skipEnteringForm = true;
                    PopulateProducts(null, null);

                    if (_dataProvider.ProductModelList != null && _dataProvider.ProductModelList.Count == 1)
                    {
                        if (State.Contains("PreselectedProduct"))
                        {
                            State["CURRENTPRODUCTID"] = State["PreselectedProduct"];
                        }

                        _dataProvider.UpdateProductSelected(_dataProvider.ProductModelList[0]);
                        Redirect("continue");
                    }
                }
                else
                {
                    change = ViewChange.Skip;
                }
            }

            return change;
        }

        /// <summary>
        /// Create an instance of data provider to provide data for boxpanel kiosk.
        /// </summary>
        /// <returns>The instance of IPaperSelectionDataProvider</returns>
        protected override IPaperSelectionDataProvider CreateDataProvider()
        {
            return new PanelPaperSelectionDataProvider();
        }

        public override void EnteringForm()
        {
            if (!_skipEnteringForm)
            {
                base.EnteringForm();
            }
        }

        /// <summary>
        /// Event handler for "previous" action and it will navigate to previous state on button click event.
        /// </summary>
        public override void HandlePrevious()
        {
            _navigatedContinue = false;

            if (ProductCollection != null)
            {
                ProductCollection.Clear();
            }

            base.HandlePrevious();
        }

        /// <summary>
        /// Callback for button click event and navigate to next state.
        /// </summary>
        /// <param name="o">The product object which triggers the event.</param>
        protected override void ProductSelected(object o)
        {
            _navigatedContinue = true;
            base.ProductSelected(o);
        }

        /// <summary>
        /// Populate the products to product selection view.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="arg">The event parameter.</param>
        protected override void PopulateProducts(object sender, DoWorkEventArgs arg)
        {
            if (_dataProvider == null)
            {
                _dataProvider = CreateDataProvider();
            }

            _dataProvider.ControllerState = State;
            TitleText = _dataProvider.Title;
            ProductText = _dataProvider.ProductText;

            string[] category = null;
            if (State.Contains("categories") && State["categories"] != null)
            {
                category = ExtractCategories(State["categories"].ToString());
            }

            string mediaType = string.Empty;
            if (State.Contains("media-type") && State["media-type"] != null)
            {
                mediaType = State["media-type"].ToString();
            }
            _dataProvider.LoadProductData(category, mediaType, ProductCommand, _availableProductIDs.ToArray());
        }
    }
}
