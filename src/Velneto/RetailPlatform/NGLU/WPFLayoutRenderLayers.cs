using System;
using System.Linq;

namespace Velneto.RetailPlatform.NGLU
{
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Logging;


    using System.Drawing.Imaging;

    /// <summary>
    /// The main reason for this class is to hold the _renderLayers member
    /// here for performance reasons.
    /// 
    /// This allowed us to save from 20-40% of the time in our algorithm
    /// that was being taken to create a window for each region of each 
    /// layout being evaluated.
    /// 
    /// Now we only create one window and re-use that window for every
    /// region.
    /// </summary>
    public class WPFLayoutRenderLayers
    {
        public WPFLayoutRenderLayers(INGLUPageLayout pageLayout)
        {
            _pageLayout = pageLayout;
            _renderLayers = new WPFRenderWindow(_pageLayout);
        }

        public bool StartGenerate(int dpi)
        {
            _renderLayers.Initialize(dpi);
            _renderLayers.Show();
            return true;
        }

        public bool DisposeGenerate()
        {
            _renderLayers.CloseRenderWindow();
            _renderLayers = null;
            _pageLayout = null;
            _eventLogger = null;
            return true;
        }

        public bool GenerateBackgroundGraphicFile(NGLURegion region
            , string filePath, Roi layerRoi)
        {
            return _renderLayers.GenerateBackgroundGraphicFile(region, filePath, layerRoi);
        }

        public bool GenerateForegroundGraphicFile(NGLURegion region
            , string filePath, Roi layerRoi)
        {
            return _renderLayers.GenerateForegroundGraphicFile(region, filePath, layerRoi);
        }

        public bool GenerateMaskFile(NGLURegion region
            , string filePath, Roi layerRoi)
        {
            return _renderLayers.GenerateMaskFile(region, filePath, layerRoi);
        }
                
        [NonSerialized()]
        private LoggingHelper _eventLogger;

        protected LoggingHelper Log
        {
            get
            {
                if (_eventLogger == null)
                    _eventLogger = new LoggingHelper("WPFLayoutRenderLayers");
                return _eventLogger;
            }
        }

        private INGLUPageLayout _pageLayout;
        private WPFRenderWindow _renderLayers;
    }
}
