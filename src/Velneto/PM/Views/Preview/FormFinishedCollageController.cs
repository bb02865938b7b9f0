/*
 * Adds two checks to the finished-collage controller for the XL collage view. It reports whether
 * the current product is a DIY collage magnet, judged from its product ID, and it implements the
 * XL interface's IsWide explicitly by passing the call to the inherited base check, so both
 * controller interfaces share one answer.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.MITETEC.Helpers;

namespace Velneto.PM.Views.Preview
{
    public class FormFinishedCollageXLController : FormFinishedCollageController, FormFinishedCollageXL.IController, FormFinishedCollage.IController
    {
        public FormFinishedCollageXLController(Navigator navigator) : base(navigator)
        {
        }

        /// <summary>
        /// Returns false when there is no current product. Otherwise it returns true only if the
        /// product ID contains the 4x6_DIYCollageMagnet marker anywhere in it.
        /// </summary>
        public bool IsDIYProduct()
        {
            bool isDIYProduct = false;
            if (CurrentProduct != null)
            {
                isDIYProduct = CurrentProduct.ProductID.Contains("4x6_DIYCollageMagnet");
            }
            return isDIYProduct;
        }

        /// <summary>
        /// Explicit interface implementation, so calls made through
        /// FormFinishedCollageXL.IController reach the base class's IsWide.
        /// </summary>
        bool FormFinishedCollageXL.IController.IsWide()
        {
            return base.IsWide();
        }
    }
}
