/*
 * XL thumbnail-selection view that changes how each grid cell is set up, depending on whether its
 * source is a video or a still image. Its one override, SetVideoMode, asks the controller whether
 * the cell's source is a video and whether videos can be picked. It then sets the cell's selection
 * style, toggle mode, video glyph and time text to match. Cells are configured only when the
 * controller implements the extended IController3 interface.
 */
using System;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// This form is re-defined here in order to override some of the base view's methods and properties, such
    /// as NumberedThumbnail, CanFlipCell, ShowRotateIndicators, EditableSource, ShowResolutionWarning, and 
    /// ExtractVideoThumbnailClicked.
    /// </summary>
    public class FormUSBSelectTN8XL : FormBatchSelectTN8XL
    {
        /// <summary>
        /// Logger tagged with this view's name. It records failures while the view reads a video's
        /// selectability from the controller.
        /// </summary>
        private LoggingHelper _logger;

        public FormUSBSelectTN8XL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _logger = new LoggingHelper("FormUSBSelectTN8XL");
        }

        public FormUSBSelectTN8XL()
            : base()
        {
        }

        protected override void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            // A controller without the IController3 interface leaves the cell exactly as it was,
            // because IsVideoSource and IsVideoSelectable come from that interface.
            if (Controller is FormBatchSelectTN6.IController3)
            {
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    // Video cells always get minimized selection and toggle mode, whatever the
                    // controller reports about selectability.
                    cell.MinimizedSelection = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    try
                    {
                        // The glyph is turned on only after the selectability read succeeds. If
                        // the read throws, the catch block turns selection and the glyph off and
                        // logs the exception with its stack trace, and the error does not
                        // propagate.
                        cell.VideoSelectable = MyController3.IsVideoSelectable;
                        cell.ShowVideoGlyph = true;
                    }
                    catch(Exception e)
                    {
                        cell.VideoSelectable = false;
                        cell.ShowVideoGlyph = false;
                        _logger.LogErr("Error in IsVideoSelectable or IsVideoFrameExtractionSupported: Can't use this video for snapshots" + e + e.StackTrace);
                    }
                }
                else
                {
                    // For a still source, the cell restores the view's own toggle mode and clears
                    // any video time left from earlier use. It shows minimized selection only when
                    // the controller reports that the source is not editable.
                    cell.VideoMode = false;
                    cell.ToggleMode = _toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                    cell.MinimizedSelection = !MyController.EditableSource(cell.CellIndex);
                }
            }
        }
    }
}
