using System;
using System.Drawing;
using System.Windows.Forms;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.SelroTor
{
    public class TopScreenTabEasyFit : ImageToggleButton
    {
        // The width of the text block that will be drawn over the background 
        // image.  
        private const int TEXT_WIDTH = 232;

        // The height of the text block.  
        private const int TEXT_HEIGHT = 36;

        // The left margin of the text block.  The text block left edge will
        // be this distance (in pixels) from the left edge of the underlying
        // button.  
        private const int TEXT_LEFT_MARGIN = 69;

        // The top margin of the text block.  The text block top edge will
        // be this distance (in pixels) from the top edge of the underlying
        // button.  
        private const int TEXT_TOP_MARGIN = 19;

        /******************************************************************/
        /// \brief Draws the text that appears over the background image for
        /// the button.  
        /******************************************************************/
        protected override void RenderButtonText( Graphics g )
        {
            // The button's text properties control the text that is drawn over
            // the button's background image.  
            ITextProperties textProperties = this;

            // The rectangle that represents the text block.  
            Rectangle textBlock = new Rectangle();

            // Set the x coordinate of the text block to the left margin.  
            textBlock.X = TEXT_LEFT_MARGIN;

            // Set the y coordinate of the text block to the top margin.  
            textBlock.Y = TEXT_TOP_MARGIN;

            // Set the height of the text block.  
            textBlock.Height = TEXT_HEIGHT;

            // Set the width of the text block.  
            textBlock.Width = TEXT_WIDTH;

            // Call DrawText on GuiUtils to draw the text block over the top of
            // the background image.  
            GuiUtils.DrawText( g,
                               GuiUtils.GetDrawText( this, textProperties ).Trim(),
                               0,
                               textBlock,
                               textProperties.TextTrimming,
                               textProperties.TextAlignLocked,
                               System.Drawing.ContentAlignment.MiddleLeft,
                               textProperties.TextColorKey,
                               ForeColor,
                               textProperties.TextOpacity,
                               textProperties.TextFont,
                               Font );
        }
    }
}
