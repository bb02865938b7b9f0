using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// One contact of the customer's online account in the contact list of FormSelectContact: the contact's picture
    /// (fetched from its URL) and name on the list's background graphic, highlighted while it is the selected one.
    /// </summary>
    public class ContactItem : UserControl
    {
        private readonly PictureBox _picture = new PictureBox();
        private readonly Label _name = new Label();
        private string _backgroundDatabaseKey;
        private string _pictureUrl;

        public ContactItem()
        {
            Size = new Size(500, 80);
            _picture.Bounds = new Rectangle(8, 8, 64, 64);
            _picture.SizeMode = PictureBoxSizeMode.Zoom;
            _name.Bounds = new Rectangle(84, 8, 408, 64);
            _name.TextAlign = ContentAlignment.MiddleLeft;
            _name.BackColor = Color.Transparent;
            _name.ForeColor = Color.Black;
            _name.Font = new Font("Arial", 16F);
            _name.Click += delegate { OnClick(EventArgs.Empty); };
            _picture.Click += delegate { OnClick(EventArgs.Empty); };
            Controls.Add(_picture);
            Controls.Add(_name);
        }

        public string ContactName
        {
            get { return _name.Text; }
            set { _name.Text = value ?? string.Empty; }
        }

        /// <summary>The address of the contact's picture; it is loaded when set (no picture when it cannot be had).</summary>
        public string ContactPictureUrl
        {
            get { return _pictureUrl; }
            set
            {
                _pictureUrl = value;
                _picture.Image = null;
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                try
                {
                    using (WebClient client = new WebClient())
                    using (MemoryStream data = new MemoryStream(client.DownloadData(value)))
                    {
                        _picture.Image = new Bitmap(Image.FromStream(data));
                    }
                }
                catch (Exception)
                {
                    _picture.Image = null;
                }
            }
        }

        /// <summary>The graphic key of the item's background.</summary>
        public string BackgroundDatabaseKey
        {
            get { return _backgroundDatabaseKey; }
            set
            {
                _backgroundDatabaseKey = value;
                BackgroundImage = string.IsNullOrEmpty(value) ? null : MediaSupport.Instance.GetBitmap(value);
                BackgroundImageLayout = ImageLayout.Stretch;
            }
        }

        /// <summary>Shows the item as the selected contact.</summary>
        public void ContactSelected()
        {
            _name.ForeColor = Color.White;
            _name.Font = new Font(_name.Font, FontStyle.Bold);
            BackColor = Color.SteelBlue;
        }

        /// <summary>Shows the item as not selected.</summary>
        public void ContactDeselected()
        {
            _name.ForeColor = Color.Black;
            _name.Font = new Font(_name.Font, FontStyle.Regular);
            BackColor = SystemColors.Control;
        }
    }
}
