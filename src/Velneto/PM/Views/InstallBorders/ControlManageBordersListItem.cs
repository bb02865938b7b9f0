using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// One row of the installed borders list of the manage borders screens (FormManageBorders, FormManageMyGreetings):
    /// the content's name, language, category, collection, application and product size in the columns under the
    /// screen's sort buttons; a selected row is Hilighted (its colours swap). A click anywhere on the row is the row's Click.
    /// </summary>
    public class ControlManageBordersListItem : KioskUserControlBase
    {
        private readonly Label _name = new Label();
        private readonly Label _language = new Label();
        private readonly Label _category = new Label();
        private readonly Label _collection = new Label();
        private readonly Label _application = new Label();
        private readonly Label _productSize = new Label();
        private bool _hilighted;

        public ControlManageBordersListItem()
        {
            // the columns of the screens' sort buttons (name, language, category, collection, application, size)
            AddColumn(_name, 0, 175);
            AddColumn(_language, 177, 105);
            AddColumn(_category, 284, 175);
            AddColumn(_collection, 461, 175);
            AddColumn(_application, 638, 175);
            AddColumn(_productSize, 816, 105);
        }

        private void AddColumn(Label label, int left, int width)
        {
            label.Location = new Point(left, 0);
            label.Size = new Size(width, 60);
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.AutoEllipsis = true;
            label.Font = new Font("Arial", 11.75F, FontStyle.Bold); // the screen's labels' font (not the form's tiny default)
            label.BackColor = Color.Transparent;
            label.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            Controls.Add(label);
        }

        public string ContentName
        {
            get { return _name.Text; }
            set { _name.Text = value; }
        }

        public string Language
        {
            get { return _language.Text; }
            set { _language.Text = value; }
        }

        public string Category
        {
            get { return _category.Text; }
            set { _category.Text = value; }
        }

        public string Collection
        {
            get { return _collection.Text; }
            set { _collection.Text = value; }
        }

        public string Application
        {
            get { return _application.Text; }
            set { _application.Text = value; }
        }

        public string ProductSize
        {
            get { return _productSize.Text; }
            set { _productSize.Text = value; }
        }

        /// <summary>True when the row is selected: it shows in the foreground colour with the text in black. An unselected
        /// row shows the form's light background, its text dark grey as the screen's other labels.</summary>
        public bool Hilighted
        {
            get { return _hilighted; }
            set
            {
                _hilighted = value;
                foreach (Control column in Controls)
                {
                    column.BackColor = value ? ForeColor : Color.Transparent;
                    column.ForeColor = value ? Color.Black : Color.FromArgb(72, 72, 72);
                }
            }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            Hilighted = _hilighted;
        }
    }
}
