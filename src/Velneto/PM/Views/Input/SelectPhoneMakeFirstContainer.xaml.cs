/*
 * Styles the two kinds of button border on the phone make selection form. The constructor reads
 * one corner radius per button kind from configuration and caches it. Each border's Loaded handler
 * then applies the matching radius and a fixed "Common.White" background brush to the border that
 * raised the event.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Input
{
    public partial class SelectPhoneMakeFirstContainer : BasicFormComponents
    {
        /// <summary>
        /// Read in GetGuiConfigurations and applied in DirectTransferButtonBorder_Loaded and
        /// PhoneMakeButtonBorder_Loaded respectively.
        /// </summary>
        private CornerRadius _directTransferButtonBorderCornerRadius;
        private CornerRadius _phoneMakeButtonBorderCornerRadius;

        public SelectPhoneMakeFirstContainer()
        {
            InitializeComponent();
            GetGuiConfigurations();
        }

        public override string ToString()
        {
            // Falls back to "unknown context" when the data context is not a
            // WorkflowButtonViewModel, using the same format as the tile content.
            return string.Format("Class:{0}; {1}", base.ToString(), DataContext is WorkflowButtonViewModel context ? context.ToString() : "unknown context");
        }

        private void GetGuiConfigurations()
        {
            string base64FromCfg;
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "FormSelectPhoneMakeFirst.DirectTransferButtonCornerRadius", "");
            _directTransferButtonBorderCornerRadius = Velneto.RetailPlatform.Gui.WPF.WpfGuiUtils.GetCornerRadius(base64FromCfg);

            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "FormSelectPhoneMakeFirst.PhoneMakeButtonCornerRadius", "");
            _phoneMakeButtonBorderCornerRadius = Velneto.RetailPlatform.Gui.WPF.WpfGuiUtils.GetCornerRadius(base64FromCfg);
        }

        private void DirectTransferButtonBorder_Loaded(object sender, RoutedEventArgs e)
        {
            // A sender that is not a Border is ignored, so the element is left unchanged.
            if (sender is Border border)
            {
                border.CornerRadius = _directTransferButtonBorderCornerRadius;
                border.Background = Velneto.RetailPlatform.Gui.WPF.WpfGuiUtils.SolidBrushFromColorKey("Common.White");
            }
        }

        // Apply the CornerRadius from the config items to the respective border elements
        private void PhoneMakeButtonBorder_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Border border)
            {
                // Every phone make border shares this one cached radius.
                border.CornerRadius = _phoneMakeButtonBorderCornerRadius;
                border.Background = Velneto.RetailPlatform.Gui.WPF.WpfGuiUtils.SolidBrushFromColorKey("Common.White");
            }
        }
    }
}
