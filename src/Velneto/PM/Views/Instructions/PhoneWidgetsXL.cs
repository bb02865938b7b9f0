/*
 * Builds one fixed-layout tile with an image button on top and a name label and a specs label
 * stacked beneath it, all public so the caller can wire events.
 */
using System.Windows.Forms;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Instructions
{
    public class PhoneWidgetsXL : TransparentPanel
    {
        public ImageButton button;
        public TransparentLabel name;
        public TransparentLabel specs;

        public PhoneWidgetsXL(string buttonkey, string namekey, string specskey, string tag)
        {
            button = new ImageButton();
            button.DatabaseKey = buttonkey;
            button.Location = new Point(0, 0);
            button.Name = buttonkey;
            button.Tag = tag;
            // The button takes the size of its normal graphic. If none is returned it keeps its
            // default size, and the labels and panel widths follow its width.
            Bitmap bmpbutton = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetButtonGraphic(buttonkey, ButtonGraphicType.Normal);
            if (bmpbutton != null)
            {
                button.Size = bmpbutton.Size;
            }
            button.Visible = true;
            Controls.Add(button);

            name = new TransparentLabel();
            name.TextDatabaseKey = namekey;
            // The name label covers y 430 to 494 and the specs label covers y 498 to 723.
            name.Location = new Point(0, 430);
            name.Name = namekey;
            name.Width = button.Width;
            name.Height = 64;
            name.TextFontCategory = TextCategory.Help_Textbox_Text2;
            name.TextAlign = ContentAlignment.TopCenter;
            name.Visible = true;
            Controls.Add(name);

            specs = new TransparentLabel();
            specs.TextDatabaseKey = specskey;
            specs.Location = new Point(0,498);
            specs.Name = specskey;
            specs.Width = button.Width;
            specs.Height = 225;
            specs.TextFontCategory = TextCategory.Settings_Channel_Summary_Channel_Name;
            specs.TextAlign = ContentAlignment.TopCenter;
            specs.Visible = true;
            Controls.Add(specs);

            // The height of 723 equals the bottom of the specs label (498 + 225), so the panel
            // encloses it exactly.
            Size = new Size(button.Width, 723);
        }
    }
}
