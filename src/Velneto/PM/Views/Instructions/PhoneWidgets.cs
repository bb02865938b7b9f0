/*
 * Stacks one phone choice vertically: an image button at the top, a name label, then a specs
 * label. The button takes the size of its normal graphic, both labels take the button's width, and
 * the panel is the button's width and 500 pixels tall, which matches the height of the form's
 * panel.
 */
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using System.Drawing;

namespace Velneto.PM.Views.Instructions
{
    public class PhoneWidgets : TransparentPanel
    {
        public ImageButton button;
        public TransparentLabel name;
        public TransparentLabel specs;

        public PhoneWidgets(string buttonkey, string namekey, string specskey, string tag)
            : base()
        {
            button = new ImageButton();
            button.DatabaseKey = buttonkey;
            button.Location = new Point(0, 0);
            button.Name = buttonkey;
            // FormSelectPhoneMake reads this tag back in its click handler and stores it as the
            // phone model.
            button.Tag = tag;
            Bitmap bm = MediaSupport.Instance.GetButtonGraphic(buttonkey, ButtonGraphicType.Normal);
            // If no graphic is found, the button keeps its default size, and the labels and the
            // panel width follow that size.
            if (null != bm)
            {
                button.Size = bm.Size;
            }
            button.Visible = true;
            Controls.Add(button);

            name = new TransparentLabel();
            name.TextDatabaseKey = namekey;
            // The labels are fixed at y 310 and 390. The name label spans 310 to 374 and the specs
            // label spans 390 to 500, so the specs label ends exactly at the panel's 500-pixel
            // height.
            name.Location = new Point(0, 310);
            name.Name = namekey;
            name.Width = button.Width;
            name.Height = 64;
            name.TextFontCategory = TextCategory.SelectPhone_TextInstructions;
            name.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            name.Visible = true;
            Controls.Add(name);

            specs = new TransparentLabel();
            specs.TextDatabaseKey = specskey;
            specs.Location = new Point(0, 390);
            specs.Name = specskey;
            specs.Width = button.Width;
            specs.Height = 110;
            specs.TextFontCategory = TextCategory.SelectPhone_TextSpecs;
            specs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            specs.Visible = true;
            Controls.Add(specs);

            Size = new Size(button.Width, 500);
        }

    }
}
