/*
 * Gives each mobile input tile its border shape and spacing from configuration. The constructor
 * reads each setting once through Cfg and WpfGuiUtils and caches the results in fields. The Loaded
 * handlers of the image border, text border and image grid later copy those cached values onto the
 * element that raised the event, so each element is styled only once it exists. The borders also
 * take a background brush from their data context's color keys, while the banner grid margin is
 * applied directly during construction.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.Views.Input
{
    public partial class MobileInputButtonTileContent : UserControl
    {
        /// <summary>
        /// Cached values for the image-area border, filled in by GetGuiConfigurations and applied
        /// in ImageBorder_Loaded.
        /// </summary>
        private CornerRadius _imageBorderCornerRadius;
        private Thickness _imageBorderThickness;
        private Thickness _imageBorderMargin;

        /// <summary>
        /// Text-area counterparts of the fields above, applied in TextBorder_Loaded.
        /// </summary>
        private CornerRadius _textBorderCornerRadius;
        private Thickness _textBorderThickness;
        private Thickness _textBorderMargin;

        private Thickness _imageGridMargin;


        public MobileInputButtonTileContent()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because GetGuiConfigurations writes to BannerGrid,
            // the named element that InitializeComponent creates.
            GetGuiConfigurations();
        }

        public override string ToString()
        {
            // The data context may be any object; when it is not a WorkflowButtonViewModel, the
            // text "unknown context" is used in place of its own ToString.
            var context = this.DataContext as WorkflowButtonViewModel;
            if (context != null)
            {
                return string.Format("Class:{0}; {1}", base.ToString(), context.ToString());
            }
            else
            {
                return string.Format("Class:{0}; {1}", base.ToString(), "unknown context");
            }
        }

        /// <summary>
        /// Reads each setting from the GuiUtils section of the media config, with an empty string
        /// as the default, and converts it with WpfGuiUtils into a CornerRadius or Thickness.
        /// </summary>
        private void GetGuiConfigurations()
        {
            string base64FromCfg;

            // ImageArea based config values
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "TileButtonImageAreaCornerRadius", "");
            _imageBorderCornerRadius = WpfGuiUtils.GetCornerRadius(base64FromCfg);
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "TileButtonImageAreaBorderThickness", "");
            _imageBorderThickness = WpfGuiUtils.GetThickness(base64FromCfg);
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "TileButtonImageAreaBorderMargin", "");
            _imageBorderMargin = WpfGuiUtils.GetThickness(base64FromCfg);

            // TextArea based config values
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "TileButtonTextAreaCornerRadius", "");
            _textBorderCornerRadius = WpfGuiUtils.GetCornerRadius(base64FromCfg);
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "TileButtonTextAreaBorderThickness", "");
            _textBorderThickness = WpfGuiUtils.GetThickness(base64FromCfg);
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "TileButtonTextAreaBorderMargin", "");
            _textBorderMargin = WpfGuiUtils.GetThickness(base64FromCfg);


            // ImageArea spacing
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "MobileInputButtonImageAreaGridMargin", "");
            _imageGridMargin = WpfGuiUtils.GetThickness(base64FromCfg);


            // Banner Grid spacing
            base64FromCfg = Cfg.GetString("Velneto.RetailPlatform.Media\\GuiUtils", "MobileInputButtonBannerGridMargin", "");
            // Unlike the other values, the banner margin is not cached: BannerGrid already exists
            // at this point, so it is set straight away.
            this.BannerGrid.Margin = WpfGuiUtils.GetThickness(base64FromCfg);
        }

        private void ImageBorder_Loaded(object sender, RoutedEventArgs e)
        {
            var border = sender as Border;
            if (border != null)
            {
                border.CornerRadius = _imageBorderCornerRadius;
                border.BorderThickness = _imageBorderThickness;
                border.Margin = _imageBorderMargin;

                // The background is only set when the data context is a TileButtonViewModel;
                // otherwise the border keeps whatever background it already has.
                var viewModel = border.DataContext as TileButtonViewModel;
                if (viewModel != null)
                {
                    border.Background = WpfGuiUtils.SolidBrushFromColorKey(viewModel.ImageAreaBackgroundColorKey);
                }
            }
        }
        private void TextBorder_Loaded(object sender, RoutedEventArgs e)
        {
            var border = sender as Border;
            if (border != null)
            {
                border.CornerRadius = _textBorderCornerRadius;
                border.BorderThickness = _textBorderThickness;
                border.Margin = _textBorderMargin;

                var viewModel = border.DataContext as TileButtonViewModel;
                if (viewModel != null)
                {
                    border.Background = WpfGuiUtils.SolidBrushFromColorKey(viewModel.TextAreaBackgroundColorKey);
                }
            }
        }

        /// <summary>
        /// Applies only the cached margin; the grid gets no corner radius, thickness or background
        /// here.
        /// </summary>
        private void ImageAreaGrid_Loaded(object sender, RoutedEventArgs e)
        {
            var grid = sender as Grid;
            if (grid != null)
            {
                grid.Margin = _imageGridMargin;
            }
        }
    }
}
