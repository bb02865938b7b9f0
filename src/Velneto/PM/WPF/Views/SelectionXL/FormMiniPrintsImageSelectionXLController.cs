/*
 * Runs the mini prints image selection step. Continuing checks the selection count and any needed
 * high resolution data, then raises FillOptionSelect with a model carrying two commands. Either
 * command records the fill mode in session state and navigates on. When the addMorePictures state
 * entry is present, the count check and fill choice are skipped, and only the high resolution
 * check stands before the next step. The sub header shows the localized description of the
 * selected product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Media;
using System.Windows;
using System.Threading.Tasks;

//<FormMiniPrintsImageSelectionXLController>

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Image selection form for Mini Print
    /// </summary>
    public class FormMiniPrintsImageSelectionXLController : FormCommonImageSelectionController, FormMiniPrintsImageSelectionXL.IController 
    {
        public RpDelegateCommand AutoFillCommand { get; set; }

        public RpDelegateCommand FillMyselfCommand { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator">Menu navigator, instantiated by KAI framework</param>
        public FormMiniPrintsImageSelectionXLController(Navigator navigator)
            : base(navigator)
        {
            // Both commands can always execute; each writes its mode under mini-prints-fill-mode
            // before navigating continue, so the value is already in state when navigation runs.
            this.AutoFillCommand = new RpDelegateCommand(
                o =>
                {
                    State["mini-prints-fill-mode"] = "AutoFill";
                    Navigate("continue");
                },
                o =>
                {
                    return true;
                });
            
            this.FillMyselfCommand = new RpDelegateCommand(
                o =>
                {
                    State["mini-prints-fill-mode"] = "FillMyself";
                    Navigate("continue");
                },
                o =>
                {
                    return true;
                });
        }

        /// <summary>
        /// Raised only by HandleAction after its checks pass; it is the only route to the fill
        /// commands, so with no subscriber continuing ends without navigating.
        /// </summary>
        public event FillOptionSelectHandler FillOptionSelect;

        /// <summary>
        /// Set the last view in the session and display app info
        /// </summary>
        public override void EnteringForm()
        {
            base.EnteringForm();

            // Notifies bindings after base entry so the sub header reflects the product model
            // currently in state.
            RaisePropertyChanged("SubHeaderText");
            RaisePropertyChanged("ShowSubHeaderText");
        }

        /// <summary>
        /// This method will be called from the Continue Command
        /// </summary>
        public async override void HandleAction()
        {
            // Check for High Res Check Warning
            if (this.State.Contains("addMorePictures"))
            {
                // Only the high resolution check applies here: a false result stops without
                // navigating, and an empty list goes straight to continue with no fill choice.
                List<object> imageObjects = NeedToCheckForHighResData;
                // Check for High Res Check Warning -- For add pictures option, the check only the selections after adding the new pictures
                if (imageObjects.Count > 0)
                {
                    Task<bool> t = BeginCheckingForHighResDataAsync(imageObjects);
                    await t;
                    if (!t.Result)
                    {
                        return;
                    }
                }

                Navigate("continue");
            }
            else
            {
                // If the count check fails, the action returns with no high resolution check and
                // no fill choice.
                if (this.CheckSelectionCountAndDisplayWarning(false))
                {
                    // Check for High Res Check Warning
                    List<object> imageObjects = NeedToCheckForHighResData;
                    if (imageObjects.Count > 0)
                    {
                        Task<bool> t = BeginCheckingForHighResDataAsync(imageObjects);
                        await t;
                        if (!t.Result)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }

                // No navigation happens here; it waits for one of the two commands placed on this
                // model.
                FillOptionsViewModel fillOptionsModel = new FillOptionsViewModel();
                fillOptionsModel.AutoFillDialogCommand = AutoFillCommand;
                fillOptionsModel.FillMyselfDialogCommand = FillMyselfCommand;

                FillOptionSelect?.Invoke(fillOptionsModel);
            }          
        }
        
        protected override bool HasMaximumSelectionCount
        {
            get
            {
                // Reports that this form has no maximum number of selected images.
                return false;
            }
        }

        /// <summary>
        /// Get the string of product description.
        /// </summary>
        public override string SubHeaderText
        {
            get
            {
                // Returns null when no product model is in state, the entry is not a ProductModel,
                // or its description is empty; otherwise the description is used as a text key for
                // localization.
                if (State.Contains("selected-product-model"))
                {
                    var productModel = State["selected-product-model"] as ProductModel;
                    if (productModel != null && !String.IsNullOrEmpty(productModel.DescriptionText))
                    {
                        return MediaSupport.Instance.GetTextString(productModel.DescriptionText);
                    }
                }

                return null;
            }
        }
    }
}
//</FormMiniPrintsImageSelectionXLController>
