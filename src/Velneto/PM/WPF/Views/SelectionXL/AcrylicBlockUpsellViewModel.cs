/*
 * Drives the acrylic block upsell screen on top of MountedPanelUpsellViewModel. Its text
 * properties fetch localized strings through MediaSupport, and GetPrice asks
 * AdditionalAppOptionsHelper for a price using a fixed product, destination and service level.
 * Setting the upsell image stores it and picks a layout from the image's orientation. It then
 * writes that choice back to the product and builds a one-panel preview layout from the chosen
 * layout's first panel, raising change notifications for bindings along the way.
 */
using System;
using System.Windows.Media.Imaging;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.MITETEC.Helpers;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
using System.Windows;
using System.Collections.Generic;


namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// View model for 'upsell to acrylic block'
    /// </summary>
    public class AcrylicBlockUpsellViewModel : MountedPanelUpsellViewModel
    {
        /// <summary>
        /// These three values are always passed together to the price lookup in GetPrice.
        /// </summary>
        string _productId = "4x6_AcrylicBlock";
        private string _destination = "68XXLP";
        private int _serviceLevel = 1;

        public AcrylicBlockUpsellViewModel(IMultiPanelProductInstance prod, PricingHelper pricingHelper)
            : base(prod, pricingHelper)
        {
        }

        public override string UpsellProductTextTag
        {
            get { return MediaSupport.Instance.GetMetricOrEnglishKey("4x6_AcrylicBlock"); }
        }

        public override string UpsellServiceLevelText
        {
            get
            {
                string text = "";
                // The setting defaults to false when absent. Only when it is true is the key
                // itself returned rather than its looked-up text; otherwise the result is an empty
                // string.
                if (Cfg.GetBool("PricingSettingsValues\\", "ShowSlideInMenuServiceLevel", false))
                {
                    text = "ServiceLevel.Midlength.1";
                }
                
                return text;
            }
        }

        public override string UpsellMessageText
        {
            get { return MediaSupport.Instance.GetTextString("prodmarcom.Upsell_1.AcrylicBlock"); }
        }

        public override string UpsellMarketingText
        {
            get {   return MediaSupport.Instance.GetTextString("prodmarcom.Upsell_2.AcrylicBlock");     }
        }

        public override string UpsellPickUpText
        {
            get
            {
                // The localized product name is substituted into the pick-up parts template.
                return MediaSupport.Instance.GetTextStringSubst("GaldenexProducts.PickUpParts", new string[] { MediaSupport.Instance.GetTextString("AcrylicBlock") });
            }
        }


        /// <summary>
        ///  Gets a bitmap for 'main' image to display in the IOS (upsell image)
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public override BitmapSource MountedPanelUpsellImage
        {
            get
            {
                return GetImage();
            }
            set
            {
                _upsellImage = value;
                _upsellImageRequested = false;
                // The image change is announced before the layout work below, so bindings see the
                // new image even when it is null.
                RaisePropertyChanged("MountedPanelUpsellImage");

                // Initialize layoutIndex from the image orientation.
                if (_upsellImage != null)
                {
                    // A landscape image (width greater than height) picks layout 1, but only when
                    // the product has more than one layout. For example, 1800x1200 with two
                    // layouts gives 1, while 1200x1800, a square image or a single layout gives 0.
                    if (_upsellImage.Width > _upsellImage.Height && _prod.MultiPanel.Layouts.Count > 1)
                    {
                        LayoutIndex = 1;
                    }
                    else
                    {
                        LayoutIndex = 0;
                    }

                    // The product's selected layout is kept in step with the layout used for the
                    // preview.
                    _prod.MultiPanel.SelectedLayoutIndex = LayoutIndex;
                    // generate preview panel layout for PreviewLayout
                    List<IPanel> vPanels = _prod.MultiPanel.Layouts[LayoutIndex].Panels;
                    // The preview uses only the first panel: print size from PrintWidth and
                    // PrintHeight, and a region at the origin sized by PanelWidth and PanelHeight.
                    // A layout with no panels would throw here.
                    Size panelSize = new Size(vPanels[0].PrintWidth, vPanels[0].PrintHeight);
                    Rect panelRegion = new Rect(0, 0, vPanels[0].PanelWidth, vPanels[0].PanelHeight);
                    PrintPanel printPanel = new PrintPanel(panelSize, panelRegion, "panel_0");
                    List<PrintPanel> vPrintPanels = new List<PrintPanel>();
                    vPrintPanels.Add(printPanel);

                    PreviewPanelLayout = new PrintPanelLayoutDescription(vPrintPanels);

                    // Raised only after PreviewPanelLayout is set, and only for a non-null image,
                    // so clearing the image does not raise it.
                    RaisePropertyChanged("ImageAvailable");
                }
            }
        }

        /// <summary>
        /// Gets the product price, when pricing is enabled
        /// </summary>
        protected override string GetPrice()
        {
            string price = null;
            // With pricing off, no lookup is made and null is returned.
            if (PricingHelper.PricingEnabled) // only request the price if pricing is enabled
            {
                bool orderLevel = false;
                
                try
                {
                    AdditionalAppOptionsHelper.Instance.GetPrice(_productId, _destination, _serviceLevel, out price, out orderLevel);

                    // An order-level price is wrapped in the StartingAt template. A null or empty
                    // price is left unchanged.
                    if (!string.IsNullOrEmpty(price) && orderLevel)
                    {
                        price = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { price });
                    }
                }
                catch (System.Exception ex)
                {
                    (new LoggingHelper("AcrylicBlockUpsellViewModel")).LogErr("Error GetPrice: " + ex.ToString());
                    // log it then allow the transaction to process
                    price = null;
                }
            }

            // Null means there is no price to show: pricing is off, the lookup threw, or the
            // helper returned none.
            return price;
        }
    }
}
