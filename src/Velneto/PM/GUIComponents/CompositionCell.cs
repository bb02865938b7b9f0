using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A page cell of the photo book screens: the page's composition, its label under it, and the selected
    /// background graphic (SelectedBackgroundImageTag) behind it while the cell is selected.
    /// </summary>
    public class CompositionCell : UserControl
    {
        private const int LabelHeight = 24;

        private ImaCompositionEditor _composition;
        private TransparentLabel _label;
        private bool _selected;
        private string _selectedBackgroundImageTag;

        public CompositionCell()
        {
            _composition = new ImaCompositionEditor();
            _composition.Location = new Point(0, 0);
            _composition.Size = new Size(Width, Math.Max(1, Height - LabelHeight));
            _composition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            _composition.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            _label = new TransparentLabel();
            _label.Dock = DockStyle.Bottom;
            _label.Height = LabelHeight;
            _label.TextAlign = ContentAlignment.MiddleCenter;
            _label.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            Controls.Add(_composition);
            Controls.Add(_label);
        }

        /// <summary>The composition editor that shows the page.</summary>
        public ImaCompositionEditor CompositionControl
        {
            get { return _composition; }
        }

        public string CellLabelText
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public bool CompositionVisible
        {
            get { return _composition.Visible; }
            set { _composition.Visible = value; }
        }

        /// <summary>The graphics key of the background shown while the cell is selected.</summary>
        public string SelectedBackgroundImageTag
        {
            get { return _selectedBackgroundImageTag; }
            set
            {
                _selectedBackgroundImageTag = value;
                UpdateBackground();
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                UpdateBackground();
            }
        }

        /// <summary>Turns the composition upright (portrait pages) or on its side (landscape pages).</summary>
        public void setPortrait(bool portrait)
        {
            Size size = _composition.Size;
            if (portrait != (size.Height >= size.Width))
                _composition.Size = new Size(size.Height, size.Width);
        }

        private void UpdateBackground()
        {
            BackgroundImage = (_selected && !string.IsNullOrEmpty(_selectedBackgroundImageTag))
                ? MediaSupport.Instance.GetBitmap(_selectedBackgroundImageTag) : null;
        }
    }
}
